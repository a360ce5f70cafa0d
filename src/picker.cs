/*
 * Swings the object back and forth about z between -70 and 70 degrees like a pendulum, fastest
 * near the middle and slowest at the ends.
 */
using UnityEngine;

public class picker : MonoBehaviour {
	private float maxAngle;
	
	private bool GoingRight = true;

	void Start () {
		maxAngle = 70;
	}
	
	void Update () {

		// eulerAngles.z is in 0 to 360; this maps it to -180 to 180, e.g. 350 becomes -10.
		float angle = transform.rotation.eulerAngles.z;        
        if (angle > 180) {
            angle -= 360;
        } 
		else if (angle < -180) {
            angle += 360;
        }
        
        // Speed shrinks toward the ends: at 0 degrees it is 560 per second, and at 69 degrees it
        // would be 8, so it is clamped to 10.
        float speed = (maxAngle - Mathf.Abs (angle)) * 8;
        if (speed < 10) speed = 10;
		// Passing a limit snaps the angle back onto it and reverses direction, so overshoot never
		// builds up.
		if ( angle > maxAngle && GoingRight ) {
			transform.localEulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, maxAngle);
			speed = 10;
			GoingRight = false;
		} 
        else if (angle < -maxAngle  && !GoingRight ) {
			transform.localEulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, -maxAngle);
			speed = 10;
			GoingRight = true;
		}
            
		if (GoingRight) {
			transform.Rotate(0, 0, Time.deltaTime * speed);
		} 
		else {
			transform.Rotate(0, 0, -Time.deltaTime * speed);
		}
	}
}
