/*
 * Enables the main camera's MotionBlur when a Player-tagged collider enters, but only when
 * OpenBlur is set.
 */
using UnityEngine;

public class Spring : MonoBehaviour {
	public float xSpeed;
	public float ySpeed;
	public bool OpenBlur;
	void Start () {
	
	}
	

	void Update () {
	
	}

	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && OpenBlur) {
			Camera.main.GetComponent<MotionBlur>().enabled = true;
		}
	}
	
}
