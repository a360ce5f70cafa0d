/*
 * Pins this object to the main camera's origin on start, so it follows the camera.
 */
using UnityEngine;

public class BearEffectCameraControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.transform.parent = Camera.main.transform;
		this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}
}
