/*
 * Plays the EnterPortal animation when asked, then destroys its own object once that animation
 * stops.
 */
using UnityEngine;

public class BodhiEnterPortal : MonoBehaviour {
	private bool isStart;
	// Use this for initialization
	void Start () {
	}
	void Update(){
		if(isStart&&!animation.IsPlaying("EnterPortal")){
			Destroy(gameObject);
		}
	}
	
	public void play(){
		animation.Play("EnterPortal");
		isStart=true;
	}
}
