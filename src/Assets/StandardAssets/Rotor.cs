using UnityEngine;

public class Rotor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A fixed 2000 degrees per second about the local Y axis.
		transform.Rotate(0,2000*Time.deltaTime,0);
	}
}
