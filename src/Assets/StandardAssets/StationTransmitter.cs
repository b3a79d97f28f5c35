/*
 * Keeps a station's wave open for a random time between interval and interval+5 seconds. Requests
 * that arrive while that timer runs are ignored, and the wave is ended once the timer expires.
 */
using UnityEngine;

public class StationTransmitter : MonoBehaviour {
    public float interval = 5;
	private float timer;
	private Wave wave;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if(timer < 0 && wave!=null){
			timer = 0;
			wave.EndTransmission();
			wave = null;
		}
	}
	
	public void TransmitTo(Transmitter other){
		if(timer > 0) { return; }
		
		timer = Random.Range(interval, interval+5f);
		wave = GetComponent<Transmitter>().TransmitTo(other);
	}
}
