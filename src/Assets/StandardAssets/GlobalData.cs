/*
 * Holds the game's state machine and a static instance that other scripts query through Instance,
 * assigned in Awake. The start button moves StartMenu to InGame, and losing the player's Hull
 * child moves InGame to GameOver. After inGameToGameOverDelay seconds the game-over menu is shown,
 * and its button reloads scene 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GlobalData : MonoBehaviour {
    
    public enum GameState 
    {
        StartMenu,
        InGame,
        GameOver,
        
    };

    private Transform player;
    public Transform startMenu;
    public Transform inGameCanvas;
    public Transform gameOverMenu;
    public Button startButton;
    public Button gameoverButton;

    public bool InGame { get { return currentGameState == GameState.InGame;}}
    public bool InStartMenu { get { return currentGameState == GameState.StartMenu; } }

    /// <summary>
    /// Left at its default, this is StartMenu, the first enum value.
    /// </summary>
    public GameState currentGameState;

    private static GlobalData instance;
    public static GlobalData Instance { get { return instance; } }

    private float inGameToGameOverTick;
    public float inGameToGameOverDelay = 2;

    void Awake()
    {
        instance = this;

        player = GameObject.Find("Player").transform;

        startButton.onClick.AddListener(() =>
        {
            SetInGameState();
        });

        gameoverButton.onClick.AddListener(() =>
        {
            RequestRestart();
        });

        GetComponentInChildren<EventSystem>().firstSelectedGameObject = startButton.gameObject;
    }

	void Start () {
        Debug.Log("Start");
	}

    private bool ShowGameOverNow()
    {
        // Called only while in GameOver, so it counts down from the delay set on entering that
        // state.
        inGameToGameOverTick -= Time.deltaTime;
        return inGameToGameOverTick <= 0;
    }

	void Update () {
        // A destroyed or deactivated Hull makes GetComponentInChildren return null, which is how
        // player death is detected.
        if (currentGameState == GameState.InGame && player.GetComponentInChildren<Hull>() == null)
        {
            currentGameState = GameState.GameOver;
            inGameToGameOverTick = inGameToGameOverDelay;
        }
        else if (currentGameState == GameState.GameOver && ShowGameOverNow())
        {
            // Once the delay has passed, this block repeats every frame, reselecting the game-over
            // button each time.
            inGameCanvas.gameObject.SetActive(false);
            gameOverMenu.gameObject.SetActive(true);
            GetComponentInChildren<EventSystem>().firstSelectedGameObject = gameoverButton.gameObject;
            GetComponentInChildren<EventSystem>().SetSelectedGameObject(gameoverButton.gameObject);
        }
	}

    public void SetInGameState()
    {
        currentGameState = GameState.InGame;
        startMenu.gameObject.SetActive(false);
        inGameCanvas.gameObject.SetActive(true);
    }

    public void RequestRestart()
    {
        Application.LoadLevel(0);
    }
}
