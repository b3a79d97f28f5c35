/*
 * While the game is running, waits startDelay seconds and then spawns a boat at the SpawnPoint
 * child's position every spawnInterval seconds.
 */
using UnityEngine;

public class BoatSpawner : MonoBehaviour {
	public float spawnInterval = 60;
	public float startDelay;
	public Transform boatPrefab;
	private float ticker;
	private bool delayPhase = true;
	private Vector3 startSpawn;
	
	// Use this for initialization
	void Start () {
		startSpawn = transform.FindChild("SpawnPoint").position;
	}
	
	// Update is called once per frame
	void Update () {
        if(GlobalData.Instance.InGame)
        {
		ticker += Time.deltaTime;
		if(delayPhase){
			if(ticker >= startDelay){
				ticker -= startDelay;
				delayPhase = false;
			}
            
		} else if(ticker >= spawnInterval){
			// Subtracting the interval rather than zeroing the timer keeps the overshoot, so
			// spawns don't drift later.
			ticker -= spawnInterval;
			Instantiate(boatPrefab, startSpawn, transform.rotation);
		}
        }
	}
}
