using UnityEngine;

public class AnimateWater : MonoBehaviour {
	public float speedX = 1.6f;
	public float speedY = 0.6f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {			
		// Scrolls the detail albedo offset by speedX/speedY per second on this renderer's own
		// material instance.
		var offset = GetComponent<Renderer>().material.GetTextureOffset ("_DetailAlbedoMap");
		
		offset.x += speedX * Time.deltaTime;
		offset.y += speedY * Time.deltaTime;
				
		GetComponent<Renderer>().material.SetTextureOffset ("_DetailAlbedoMap", offset);
	}
}
