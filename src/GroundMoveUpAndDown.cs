using UnityEngine;

public class GroundMoveUpAndDown : MonoBehaviour {

	private Vector3 pos;
	public AnimationCurve ac;
	private float startTime;
	
	// Use this for initialization
	void Start () {
		pos = transform.position;
		startTime = Time.time;
	}
	
	
	// Update is called once per frame
	void Update () {
    	// Moves between the start position and 16 units above it. PingPong at 0.2 speed makes one
    	// full up-and-down trip take 10 seconds, and the curve shapes the motion in between.
    	transform.position=Vector3.Lerp(pos,new Vector3(pos.x,pos.y+16,pos.z),ac.Evaluate(Mathf.PingPong(((Time.time-startTime)*0.2f),1.0f)));
	}
}
