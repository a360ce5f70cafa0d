/*
 * Floating diamond that, once the player comes within 800 units, bobs between its start position
 * and 15 units above it, with the shape of each bob taken from the curve ac. Every frame it also
 * pulses its child light's intensity up and down by 0.02 between roughly 0.5 and 0.9.
 */
using UnityEngine;

public class flyDimond : MonoBehaviour {

	public AnimationCurve ac;

	float startPos;
	float startTime;

	Vector3 st;

	bool canJump;

	Transform bodhi;

	Light lt;

	bool goPlus;
	// Use this for initialization
	void Start () {
		bodhi = GameObject.FindGameObjectWithTag("Player").transform;
		st = transform.position;
		lt = transform.FindChild("Dimon light").light;
	}
	
	// Update is called once per frame
	void Update () {
		// Looks the player up again if the reference has been lost.
		if(bodhi == null){
			bodhi = GameObject.FindGameObjectWithTag("Player").transform;
		}

		if(Vector3.Distance(bodhi.position,transform.position)<800 && !canJump){
			startTime = Time.time;
			canJump = true;
		}

		if(canJump){
			// PingPong keeps the curve input between 0 and 1, so the height repeatedly sweeps the
			// curve back and forth.
			transform.position = Vector3.Lerp(st,new Vector3(st.x,st.y+15,st.z),ac.Evaluate(Mathf.PingPong(startTime-Time.time,1F) ));
		}

		// The 0.5 and 0.9 thresholds flip the direction, so intensity oscillates within about that
		// band.
		if(lt.light.intensity > 0.9F){
			goPlus = false;
		}else if(lt.light.intensity <0.5F){
			goPlus = true;
		}

		if(goPlus){
			lt.light.intensity += 0.02F;
		}else{
			lt.light.intensity -= 0.02F;
		}
	}

	void ChangeLight(float del){

	}
}
