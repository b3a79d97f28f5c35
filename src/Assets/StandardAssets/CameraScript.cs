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
            Vector3 cameraPos = goal.position;
            Vector3 dir = new Vector3(cameraPos.x, goal.position.y + height, goal.position.z - (height*.5f));
            transform.position = Vector3.Lerp(transform.position, dir, 0.1f);
        }
        else
        {
            if (transform.parent == null)
            {
                Vector3 cameraPos = startMenuGoal.position;
                Vector3 dir = new Vector3(cameraPos.x, startMenuGoal.position.y + startMenuHeight, startMenuGoal.position.z - startMenuHeight * .5f);
                transform.parent = startMenuGoal;
            }
        }
	}
}
