using UnityEngine;

public class ShoeRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Adds 3 degrees about Y every frame, so spin speed depends on frame rate.
		transform.eulerAngles += new Vector3(0,3,0);
	}
}
