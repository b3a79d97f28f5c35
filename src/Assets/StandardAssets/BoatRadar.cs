/*
 * Sweeps a radar beam on an enemy boat. The transform spins about the world Y axis at rotateSpeed
 * degrees per second from a random start angle. Each frame canSeePlayer is true only if the
 * surfaced player, still carrying a Hull, lies inside the beam's cone. AIBoat reads canSeePlayer
 * and lastKnownPosition.
 */
using UnityEngine;

public class BoatRadar : MonoBehaviour {
    [HideInInspector]
    public bool canSeePlayer;
	private float angle;
    public Transform player;
	public Vector3 lastKnownPosition;
	public float overScanRange;
	public float overScanAngle;
	public float rotateSpeed;
	
	private MovementController playerMC;
	// Use this for initialization
	void Start () {
        canSeePlayer = false;
		angle = Random.Range(0, 360);
		player = GameObject.Find("Player").transform;
		playerMC = player.GetComponent<MovementController>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 playerPos = player.position;
		// Flattening the player to the radar's height makes range and angle horizontal, so depth
		// differences do not count.
		playerPos.y = transform.position.y;
        Vector3 relativePos = playerPos - transform.position;
        float relativeMagnitude = (playerPos - transform.position).magnitude;
		float relativeAngle = Vector3.Angle(relativePos.normalized, transform.forward);

        canSeePlayer = false;
		// This in-front test only narrows the cone when overScanAngle is 90 degrees or more.
		bool betweenBoatAndForwardInfinity = Vector3.Dot(relativePos, transform.forward) > 0;

        if (relativeMagnitude < overScanRange && relativeAngle < overScanAngle && !playerMC.submerged())
        {
			Hull hull = player.GetComponentInChildren<Hull>();
			if (betweenBoatAndForwardInfinity && hull != null) {
                lastKnownPosition = player.position;
                canSeePlayer = true;
			}
        }
		
		angle += rotateSpeed*Time.deltaTime;
		transform.rotation = Quaternion.Euler(new Vector3(0,angle,0));
	}
		
	void OnDrawGizmos(){
		Vector3 offset = transform.position+transform.forward*overScanRange;
		Vector3 offset2 = transform.position+transform.forward*overScanRange;
		// The cone edges sit overScanRange ahead and range times tan(angle) to each side; a range
		// of 10 and an angle of 30 give about 5.77.
		offset += transform.right*(overScanRange*Mathf.Tan(Mathf.Deg2Rad*overScanAngle));
		offset2 -= transform.right*(overScanRange*Mathf.Tan(Mathf.Deg2Rad*overScanAngle));
		Gizmos.DrawLine(transform.position, offset);
		Gizmos.DrawLine(transform.position, offset2);
	}
}
