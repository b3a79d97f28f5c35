/*
 * Homes on target: it turns toward the target at a limited rate and accelerates from startSpeed up
 * to maxSpeed. It explodes when its lifetime ends or when alive is cleared by hitting a Hull or
 * Terrain.
 */
using UnityEngine;

public class Torpedo : MonoBehaviour {
	public Transform target;
	public float lifetime;
	public float maxSpeed;
	public float startSpeed;
	public float acceleration;
	public float rotationSpeed;
	public Transform explosionPrefab;
	private float speed;
    [HideInInspector]
	public bool alive;
	// Use this for initialization
	void Start () {
		alive = true;
		speed = startSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		lifetime -= Time.deltaTime;
		if(lifetime < 0 || !alive){
			Explode();
			return;
		}
		
		
		Vector3 directPath = (target.position-transform.position);
		directPath.Normalize();
		
		// LookAt is used only to compute the target rotation; the current rotation is restored
		// before blending.
		Quaternion start = transform.rotation;
		transform.LookAt(target.position);
		Quaternion end = transform.rotation;
		transform.rotation = start;
		
		// Dividing by the remaining angle turns about rotationSpeed degrees per second. A speed of
		// 90 over 0.02 s with 45 degrees left gives a fraction of 0.04, or 1.8 degrees.
		transform.rotation = Quaternion.Slerp(start, end, (Time.deltaTime * rotationSpeed / Vector3.Angle(transform.forward,directPath)));
		
		speed += acceleration * Time.deltaTime;
		speed = Mathf.Min(speed, maxSpeed);
		transform.position += transform.forward * speed * Time.deltaTime;
	}
	
	void Explode(){
		Transform exp =	Instantiate(explosionPrefab);
		exp.position = transform.position;
		Destroy(this.gameObject);
	}
	
	void OnCollisionEnter(Collision c){
		Hull h = c.collider.GetComponent<Hull>();
		if(h!=null){
			alive = false;
			h.alive = false;
		}else{
			Terrain t = c.collider.GetComponent<Terrain>();
			if(t!=null){
				alive = false;
			}
		}
	}
}
