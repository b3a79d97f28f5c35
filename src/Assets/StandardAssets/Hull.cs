/*
 * Marks the object dead on a collision with anything not on layers 8 or 9 and without a Wave. On
 * the next Update it spawns an explosion and deactivates itself, and other scripts treat the
 * missing Hull as death.
 */
using UnityEngine;

public class Hull : MonoBehaviour {
	
	public bool alive;
	public Transform explosionPrefab;
	// Use this for initialization
	void Start () {
		alive = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!alive){
			Transform exp = Instantiate(explosionPrefab);
			exp.position = transform.position;
			gameObject.SetActive(false);
		}
	}
	
	void OnCollisionEnter(Collision c){
		bool collideWithWave = (null != c.collider.gameObject.GetComponent<Wave>());
		if(c.collider.gameObject.layer != 8 && c.collider.gameObject.layer != 9 && !collideWithWave){
			alive = false;
		}
		// A torpedo hit also flags the torpedo, which explodes on its own next Update.
		Torpedo t = c.collider.GetComponent<Torpedo>();
		if(t!=null){
			t.alive = false;
		}
	}
}
