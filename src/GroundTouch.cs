using UnityEngine;

public class GroundTouch : MonoBehaviour {

	private BodhiControl bc;
	
	// Use this for initialization
	void Start () {
		bc=GameObject.FindGameObjectWithTag("Player").GetComponent<BodhiControl>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Any contact between the player and the ground returns the player to run, unless it is
	/// already running.
	/// </summary>
	void OnCollisionEnter(Collision c){
		if(c.collider.tag=="Player"){
		    // The check avoids calling BodhiChangeState again while the player is already running.
		    if(bc.theRunState!=bodhiRunState.run){
		    	bc.BodhiChangeState(bodhiRunState.run);
		    }
		}
	}
}
