/*
 * Runs on an enemy boat. Each frame it tests every PlayerWave against the child Interceptor
 * collider; on a hit it sets foundPlayer and records the player's position, which AIBoat uses to
 * hunt. The hull is tinted red while a signal is detected.
 */
using UnityEngine;

// A DETECTED SIGNAL 
public class InterceptPlayer : MonoBehaviour {
    private Transform player;
    private Collider interceptCollider;
    [HideInInspector]
    public bool foundPlayer;

    private Color debugInterceptColor = Color.white;
    [HideInInspector]
    public Vector3 playerPos = Vector3.zero;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player").transform;
        interceptCollider = transform.FindChild("Interceptor").GetComponent<Collider>();
	}

    void HandleIntercept()
    {
        debugInterceptColor = Color.white;

        var waves = GameObject.FindGameObjectsWithTag("PlayerWave");
        foundPlayer = false;
        foreach (GameObject waveObj in waves)
        {
            Wave wave = waveObj.GetComponent<Wave>();

            RaycastHit hit;
            // Collider.Raycast tests only this collider, and limiting the ray to the tail-to-head
            // distance makes it a segment test.
            if (interceptCollider.Raycast(new Ray(wave.tailPos, wave.headPos - wave.tailPos), out hit, Vector3.Distance(wave.tailPos, wave.headPos)))
            {
                debugInterceptColor = Color.red;
                foundPlayer = true;
                // Stores the player's actual position, not the point where the wave was crossed.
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
