using UnityEngine;

/// <summary>
/// Also runs in the editor, so the scene view shows this rotation.
/// </summary>
[ExecuteInEditMode]
public class capsuleboatrotation : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.localRotation = Quaternion.Euler(new Vector3(90,0,0));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
