/*
 * Spins the object about axis at degPerSec, in world or local space according to global,
 * optionally starting from a random angle between 0 and 360 degrees.
 */
using UnityEngine;

public class Spinning : MonoBehaviour {
	public float degPerSec = 300.0f;
	public bool randomizeOnStart = true;
	public Vector3 axis = Vector3.up;
	public bool global = true;
	public bool active = true;

	private void rotate(float degrees) {
		Space space = global ? Space.World : Space.Self;
		transform.Rotate (axis, degrees, space);
	}

	void Start () {
		if(randomizeOnStart)
			rotate(Random.Range (0.0f,360f));
	}
	
	void Update () {
			rotate (degPerSec * Time.deltaTime);
	}
}
