/*
 * Adds the player's forward progress to the shared RunDistant.bodhiDistant, in units of 100 world
 * units, counting only new furthest x positions.
 */
using UnityEngine;

public class BodhiRunDistant : MonoBehaviour {
	float distant;
	float startPosX;
	float lastPosX;
	float lastDistant;

	// Use this for initialization
	void Start () {

		if(GetComponent<NewFingerControl>().isAI){Destroy(this);}

		if(!GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless()){

			GetComponent<BodhiRunDistant>().enabled=false;

		}
		startPosX=transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		if(lastPosX<transform.position.x){
			lastPosX = transform.position.x;
			// For example, starting at x 0 and reaching x 250 gives 2.5, and only the rise since
			// lastDistant is added.
			distant = (lastPosX-startPosX)/100;
			RunDistant.bodhiDistant+=distant-lastDistant;
			lastDistant = distant;
		}


	}
}
