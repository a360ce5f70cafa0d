using UnityEngine;

public class ChangeSingleAirFloorTag : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Retags this object so checks for groundcollider treat it as floor.
		gameObject.tag = "groundcollider";
	}
}
