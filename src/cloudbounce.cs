/*
 * When a Player-tagged object collides, turns off the main camera's MotionBlur if enabled and
 * destroys the parent object 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class cloudbounce : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player") 
		{
			if(Camera.main.GetComponent<MotionBlur>().enabled)
				Camera.main.GetComponent<MotionBlur>().enabled=false;
			StartCoroutine(changeState());
		}
	}

	IEnumerator changeState()
	{
		// The short delay lets the collision play out before the parent object disappears.
		yield return new WaitForSeconds(0.3f);

		GameObject.Destroy (transform.parent.gameObject);
	}
}
