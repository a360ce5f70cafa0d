/*
 * Keeps this trigger under the first Player-tagged object's x each frame, and posts LostGameLoop
 * when any Player-tagged collider enters it.
 */
using UnityEngine;

public class DeadZonePosition : MonoBehaviour {

	private Transform bodhi;
	
	void Start () {
		bodhi = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update () {
		transform.position = new Vector3(bodhi.position.x,transform.position.y,transform.position.z);	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player"){
			NotificationCenter.DefaultCenter.PostNotification(this,"LostGameLoop");
		}
	}
}
