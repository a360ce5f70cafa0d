using UnityEngine;

public class FollowCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reparents the object to the main camera once, then removes this script.
		transform.parent=Camera.mainCamera.transform;
		Destroy(this);
	}
}
