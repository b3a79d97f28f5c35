/*
 * Creates a wave from this transmitter to another, with both endpoints raised by their own
 * offsetY.
 */
using UnityEngine;

public class Transmitter : MonoBehaviour {
	public Transform WavePrefab;
	public float offsetY;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public Wave TransmitTo(Transmitter other){
		Vector3 origin = transform.position + Vector3.up * offsetY;
		Vector3 destination = other.transform.position + Vector3.up * other.offsetY;
		Quaternion orient = Quaternion.LookRotation(destination - origin);
		// The instance is spawned at height 10000, turned by the two local rotations and given
		// origin and destination. The returned Wave lets callers tag it, recolor it and end it.
		Transform wave = Instantiate(WavePrefab, Vector3.up * 10000, orient) as Transform;
        wave.transform.Rotate(0,0,-90);
        wave.transform.Rotate(0,-90,0);
		wave.GetComponent<Wave>().origin = origin;
		wave.GetComponent<Wave>().destination = destination;
		
		return wave.GetComponent<Wave>();
	}
}
