using UnityEngine;

public class BodhiPortal : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the portal once its animation has finished playing.
		if(!animation.isPlaying){
			Destroy(this.gameObject);
		}
	}
}
