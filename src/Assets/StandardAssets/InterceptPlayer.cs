using UnityEngine;

// A DETECTED SIGNAL 
public class InterceptPlayer : MonoBehaviour {
    private Transform player;
    [HideInInspector]
    public bool foundPlayer;

    private Color debugInterceptColor = Color.white;
    [HideInInspector]
    public Vector3 playerPos = Vector3.zero;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player").transform;
	}

    void HandleIntercept()
    {
        debugInterceptColor = Color.white;

        var waves = GameObject.FindGameObjectsWithTag("PlayerWave");
        foundPlayer = false;
        foreach (GameObject waveObj in waves)
        {
            Wave wave = waveObj.GetComponent<Wave>();

            if (Physics.Linecast(wave.tailPos, wave.headPos, LayerMask.GetMask("EnemyInterceptor")))
            {
                debugInterceptColor = Color.red;
                foundPlayer = true;
                playerPos = player.position;
            }
        }

        // Update renderer based on debug color
        {
            Hull hull = GetComponentInChildren<Hull>();
            if (hull != null)
            {
                hull.GetComponentInChildren<Renderer>().material.color = debugInterceptColor;
            }
        }
    }

	// Update is called once per frame
	void Update () {
        HandleIntercept();
	}

    void OnDrawGizmos()
    {
        Gizmos.color = debugInterceptColor;
    }
}
