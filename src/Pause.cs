/*
 * Posts "GamePause" or "GameResume" and swaps which of the Pause and Continue buttons has an
 * enabled collider, so only one of them can be clicked.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	void Start () {	
	}	
	void Update () {
		
	}
	private void PauseGame(){
        NotificationCenter.DefaultCenter.PostNotification(this, "GamePause");
		GameObject.Find("Pause").GetComponent<Collider>().enabled=false;
		GameObject.Find("Continue").GetComponent<Collider>().enabled=true;
	}
	private void ResumeGame(){
        NotificationCenter.DefaultCenter.PostNotification(this, "GameResume");
        GameObject.Find("Pause").GetComponent<Collider>().enabled = true;
		GameObject.Find("Continue").GetComponent<Collider>().enabled=false;
	}
}
