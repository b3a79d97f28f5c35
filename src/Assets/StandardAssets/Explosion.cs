using UnityEngine;

public class Explosion : MonoBehaviour {

	private ParticleSystem ps;
	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem>();
		// Removes the object once the particle system's duration has elapsed.
		Destroy(gameObject, ps.duration);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
