/*
 * Scales a ring under the player to show interception. The target scale is 0 when the parent has
 * no Hull or is not fully surfaced, 10 while intercepting and 7 otherwise.
 */
using UnityEngine;

public class CircleScanHighlight : MonoBehaviour {

	private float targetScale;
	private float scale;
	private void updateScale() {
		transform.localScale = new Vector3(scale,scale,1);
	}
	
	void Awake() {
		updateScale();
	}
	
	void FixedUpdate() {
		// Each fixed step moves about 15.6% of the way to the target, so growing from 0 to 7 first
		// reaches about 1.09.
		scale = Mathf.SmoothStep(scale,targetScale,0.25f);
		
		bool hasHull = transform.parent.GetComponentInChildren<Hull>();		
		bool targetVisible = hasHull && GetComponentInParent<MovementController>().CanIntercept;		
		
		if(!targetVisible) {
			targetScale = 0;
		} else if(GetComponentInParent<InterceptEnemy>().isIntercepting){
			targetScale = 10;
		} else {
			targetScale = 7;
		}
		updateScale ();
	}
}
