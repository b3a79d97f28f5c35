/*
 * Drives an enemy boat that patrols a loop of navmesh waypoints and hunts the player when any of
 * three detectors reports them: a proximity check against subScanRadius, a child BoatRadar and a
 * child InterceptPlayer. While hunting, the NavMeshAgent is sent to the last known player
 * position. Torpedoes fire on a cooldown, but only when the proximity check or the radar saw the
 * player this frame. Hunting lasts only while the player still has a Hull child. The AudioSource
 * plays each time the state enters Hunting.
 */
using UnityEngine;

public class AIBoat : MonoBehaviour {

	enum State {
		Patrolling,
		Hunting
	}
	
	public Transform player;
	public Vector3[] patrolWaypoints;
	public Vector3 lastKnownPosition;
	public float subScanRadius;
	public Transform torpedoPrefab;
	
	private float torpedoCooldown;
	private int currentWaypoint;
	private State currentState;
	private State previousState;
	private BoatRadar radar;
    private InterceptPlayer interceptor;
	
    public float maxTravelRadius = 100; // Max unit radius the AI will wander at a time.
    public int numSpawnPoints = 3;

    /// <summary>
    /// Takes a point inside a sphere of maxTravelRadius around the boat and snaps it to the nearest
    /// navmesh position within that distance, using area mask 1. If no point is found it logs an
    /// error and returns the world origin, which then becomes a waypoint.
    /// </summary>
    private Vector3 GetRandomNavMeshPos()
    {
        Vector3 result = Random.insideUnitSphere * maxTravelRadius;
        result += transform.position;
        NavMeshHit hit;
        if (NavMesh.SamplePosition(result, out hit, maxTravelRadius, 1))
        {
            return hit.position;
        }
        else
        {
            Debug.LogError("No random point found.");
            return Vector3.zero;
        }
    }

	void Start () {
		torpedoCooldown = 0;
        radar = GetComponentInChildren<BoatRadar>();
        interceptor = GetComponentInChildren<InterceptPlayer>();
		currentState = State.Patrolling;
		
		NavMeshAgent nma = GetComponent<NavMeshAgent>();
		player = GameObject.Find("Player").transform;

		currentWaypoint = 0;
        if (patrolWaypoints.Length > 0)
        {
            nma.destination = patrolWaypoints[currentWaypoint];
        }
        else
        {
            patrolWaypoints = new Vector3[numSpawnPoints];
            for (int i = 0; i < patrolWaypoints.Length; ++i)
            {
                patrolWaypoints[i] = GetRandomNavMeshPos();
            }
        }
	}
		
	// Update is called once per frame
	void Update () {
		torpedoCooldown -= Time.deltaTime;
		bool scanInit = false;
		
		Vector3 playerRelPos = player.position-transform.position;
		if(playerRelPos.magnitude < subScanRadius){
			Hull hull = player.GetComponentInChildren<Hull>();
			if (hull != null)
			{
				lastKnownPosition = player.position;
				currentState = State.Hunting;
				scanInit = true;
			}
		}
		if (radar.canSeePlayer)
		{
			lastKnownPosition = radar.lastKnownPosition;
			currentState = State.Hunting;
		}

        // Each detector overwrites lastKnownPosition in turn. When several fire in one frame, the
        // intercepted position wins over the radar's, which wins over the proximity check's.
        if (interceptor.foundPlayer)
        {
            lastKnownPosition = interceptor.playerPos;
            currentState = State.Hunting;
            Debug.Log("Intercepted player. WOAH!");
        }

		NavMeshAgent nma = GetComponent<NavMeshAgent>();
		if(currentState == State.Patrolling){
			// The index advances once the agent is within 2 units; with 3 waypoints it runs 0, 1,
			// 2 and wraps to 0.
			if(patrolWaypoints.Length> 0 &&nma.remainingDistance < 2f){
				currentWaypoint += 1;
				if(currentWaypoint >= patrolWaypoints.Length)
					currentWaypoint = 0;
				nma.destination = patrolWaypoints[currentWaypoint];
			}
		}else if(currentState == State.Hunting){
			// Entering Hunting sets the cooldown to 2.5 seconds before the first shot; later shots
			// wait 10 seconds.
			if(previousState != State.Hunting) {
				torpedoCooldown = 2.5f;
			}
			nma.destination = lastKnownPosition;
			// A position found only by intercepting a signal moves the boat but never fires.
			if(scanInit || radar.canSeePlayer){
				if(torpedoCooldown <= 0){
					Transform torp = Instantiate(torpedoPrefab);
					torp.position = transform.position;
					torp.rotation = transform.rotation;
					torp.position = new Vector3(torp.position.x, torp.position.y-2, torp.position.z);
					Torpedo t = torp.GetComponentInChildren<Torpedo>();
					t.target = player;
					torpedoCooldown = 10;
				}
			}
		}
		
		if(currentState == State.Hunting){
			Hull hull = player.GetComponentInChildren<Hull>();
			if (hull == null)
				currentState = State.Patrolling;
		}
		
		if(currentState == State.Hunting && previousState != State.Hunting){
			AudioSource source = GetComponent<AudioSource>();
			source.Play();
		}
		previousState = currentState;
	}

	void OnDrawGizmos(){
		Gizmos.DrawWireSphere(transform.position, subScanRadius);
	}
}
