/*
 * While the game is running, periodically has a random Station-tagged object transmit to one of
 * its three nearest other stations.
 */
using UnityEngine;
using System.Collections.Generic;


public class StationManager : MonoBehaviour {
	public float transmitInterval;
	public float transmitIntervalSpread;
	GameObject[] stations;
	private float transmitCooldown;
	
	void Start () {
		stations = GameObject.FindGameObjectsWithTag("Station");
		transmitCooldown = calcTransmitCooldown();
	}

	void Update () {
        if (!GlobalData.Instance.InGame) { return; }
		transmitCooldown -= Time.deltaTime;
		if(transmitCooldown <= 0){
			transmit();
			transmitCooldown = calcTransmitCooldown();
		}
	}
	
	void transmit(){
		int stationIndex = Random.Range(0, stations.Length);
		StationTransmitter from = stations[stationIndex].GetComponent<StationTransmitter>();
		
		// Sorting a copy by distance puts the closest stations first. At least two stations are
		// needed; with exactly two, the only other one is chosen.
		List<GameObject> sortedStations = new List<GameObject>(stations);
		sortedStations.Remove(from.gameObject);
		sortedStations.Sort(delegate(GameObject targetA, GameObject targetB) { 
			return Vector3.Distance(targetA.transform.position, from.transform.position).CompareTo(
					Vector3.Distance(targetB.transform.position, from.transform.position));
		});
		// Integer Random.Range excludes the upper bound, so this picks index 0, 1 or 2.
		int nearbyStationIndex = Random.Range(0, Mathf.Min(3,sortedStations.Count));
		from.TransmitTo(sortedStations[nearbyStationIndex].GetComponent<Transmitter>());
	}
	
	private float calcTransmitCooldown(){
		float cooldown = transmitInterval;
		cooldown += Random.Range(-transmitIntervalSpread, transmitIntervalSpread);
		// An interval of 5 with a spread of 4 gives 1 to 9 seconds; anything under 2 becomes 2.
		if(cooldown < 2){
			cooldown = 2;
		}
		return cooldown;
	}
}
