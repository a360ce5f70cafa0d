/*
 * Pulses a spinning object: each second it grows by 2000 units per axis while its colour darkens
 * from 0.6. After about 0.86 seconds the value drops below zero, and the scale and colour snap
 * back.
 */
using UnityEngine;

public class BallEffect : MonoBehaviour {
	Vector3 original;
	float scaleFact;
	// Use this for initialization
	void Start () {
		original = new Vector3(1800,1800,1800);
		scaleFact = 0.6f;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0,-150,0) * Time.deltaTime);
		transform.localScale = new Vector3(transform.localScale.x + 2000 * Time.deltaTime, transform.localScale.y + 2000 * Time.deltaTime ,transform.localScale.z + 2000 * Time.deltaTime);
		
		scaleFact -= 0.7f * Time.deltaTime;
		if(scaleFact < 0.0f){
			scaleFact = 0.6f;
			transform.localScale = original;
		}
		renderer.material.SetColor("_Color",new Vector4(scaleFact,scaleFact,scaleFact,1.0f));
	}
}
