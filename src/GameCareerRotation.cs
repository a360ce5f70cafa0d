using UnityEngine;

public class GameCareerRotation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This turns by a fixed amount each frame, so the speed follows the frame rate.
		transform.eulerAngles += new Vector3(0,0.5f,0);
	}
}
