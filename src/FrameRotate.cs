using UnityEngine;

public class FrameRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at a steady 100 degrees per second about z.
		transform.Rotate(new Vector3(0,0,-100)*Time.deltaTime);
	}
}
