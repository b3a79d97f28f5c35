/*
 * Runs on the player. While it is fully surfaced, each EnemyWave that crosses the
 * PlayerInterceptor layer fills the HudData buffer, tints the hull green and raises the signal
 * audio. Otherwise the hull returns to white and the audio fades.
 */
using UnityEngine;

public class InterceptEnemy : MonoBehaviour {
    public bool isIntercepting;
    public float interceptPerSecond = 10;
    public float MaxVolume = 0.8f;

    private Color debugInterceptColor = Color.white;

    private HudData hudData;
    private float targetVolume;

	// Use this for initialization
	void Start () {
        hudData = GlobalData.Instance.GetComponent<HudData>();
	}

    void HandleIntercept()
    {
        // Reset each frame so that isIntercepting reflects only the current frame;
        // CircleScanHighlight reads it.
        isIntercepting = false;
        debugInterceptColor = Color.white;
        if (GetComponent<MovementController>().CanIntercept)
        {
            var waves = GameObject.FindGameObjectsWithTag("EnemyWave");

            float score = 0;
            foreach (GameObject waveObj in waves)
            {
                Wave wave = waveObj.GetComponent<Wave>();

                // Each wave is tested as a segment from tail to head, and every crossing wave adds
                // to the score. Two waves at 10 per second over a 0.02 s frame add 0.4.
                if (Physics.Linecast(wave.tailPos, wave.headPos, LayerMask.GetMask("PlayerInterceptor")))
                {
                    isIntercepting = true;
                    debugInterceptColor = Color.green;
                    score += interceptPerSecond * Time.deltaTime;
                }
            }

            // UpdateBuffer clamps the total at 100.
            hudData.UpdateBuffer(score);
        }

        // Update renderer based on debug color
        {
            Hull hull = GetComponentInChildren<Hull>();
            if (hull != null)
            {
                hull.GetComponentInChildren<Renderer>().material.color = debugInterceptColor;
            }
            UpdateSignalVolume(isIntercepting);
        }
    }

    private void UpdateSignalVolume(bool isIntercepting)
    {
        if (isIntercepting)
        {
            targetVolume = MaxVolume;
        }
        else
        {
            // Volume moves 1 unit per second toward the target, so 0.8 is reached in about 0.8 s.
            // A target below zero keeps the fade going down to silence.
            targetVolume = -0.1f;
        }

        float volume = GetComponent<AudioSource>().volume;
        GetComponent<AudioSource>().volume = volume + (1f * Time.deltaTime*Mathf.Sign(targetVolume -volume));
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
