/*
 * Sends buffered points to homeBase. Holding Transmit while surfaced, alive and with a non-empty
 * buffer opens a PlayerWave, and while it transmits the buffer drains into the wave's
 * carriedScore. Any failing condition ends the wave.
 */
using UnityEngine;

public class PlayerTransmitter : MonoBehaviour {
	
	public Transmitter homeBase;
	public HudData hudData;
	private Wave wave;

    public static float TRANSMIT_PER_SECOND = 15f;

	void Start() {
	}
	
	void Update () {
        if (!GlobalData.Instance.InGame) { return; }
		if(!homeBase){ return; }
				
		bool shouldStopTransmit = false;
		if(Input.GetAxis("Transmit") == 0){
			shouldStopTransmit = true;
		}
		
		if (!GetComponent<MovementController>().CanIntercept) {
			shouldStopTransmit = true;
		}
		
		if(hudData.IsBufferEmpty){
			shouldStopTransmit = true;
		}
		
		if(GetComponentInChildren<Hull>() == null) {
			shouldStopTransmit = true;
		}
		
		if(wave != null && shouldStopTransmit){
			wave.EndTransmission();
			wave = null;
		}else if(wave == null && Input.GetAxis ("Transmit") > 0 && !shouldStopTransmit){
			wave = GetComponent<Transmitter>().TransmitTo (homeBase);
			// Enemy InterceptPlayer components search for the PlayerWave tag.
			wave.gameObject.tag = "PlayerWave";
			wave.color = new Color(.1f,.1f,.7f,.5f);
			wave.waveSpeed *= 2;
		}
		
		if(wave != null && wave.IsTransmitting){
			float delta = TRANSMIT_PER_SECOND * Time.deltaTime;
			// Never moves more than remains. At 15 per second a 0.02 s frame moves 0.3, but only
			// 0.1 if that is all that is left, which empties the buffer and ends the wave next
			// frame.
			if(delta > hudData.buffer){
				delta = hudData.buffer;
			}
			wave.carriedScore += delta;
			hudData.UpdateBuffer(-delta);
		}
	}
}
