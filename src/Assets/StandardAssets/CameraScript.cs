/*
 * In game, detaches the camera and eases it toward a point height above the goal and half that
 * height toward negative z. Outside the game it is parented to startMenuGoal.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Transform goal;
	public float height;

    public Transform startMenuGoal;
    public float startMenuHeight;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (GlobalData.Instance.InGame)
        {
            if (transform.parent)
            {
                transform.parent = null;
            }
            Vector3 targetPos = new Vector3(goal.position.x, goal.position.y + height, goal.position.z - (height*.5f));
            // Covers 10% of the remaining gap each frame, so the follow speed depends on frame
            // rate.
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.1f);
        }
        else
        {
            if (transform.parent == null)
            {
                transform.parent = startMenuGoal;
            }
        }
	}
}
