/*
 * Destroys its own object once the first Player-tagged object is more than 1500 units past it on
 * x.
 */
using UnityEngine;

public class DestoryBack : MonoBehaviour {

	private Transform bodhiPos;
	
	void Start () {
		bodhiPos = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update () {
	
		if(bodhiPos.position.x - transform.position.x > 1500)
		{
			Destroy(gameObject);
		}
	}
}
