using UnityEngine;

/// <summary>
/// Drops the object from its start point under a fixed quadratic fall until it touches the ground.
/// </summary>
public class DropBox : MonoBehaviour {
	
	float startTime;
	float theX;
	float theY;
	bool  hasStop;
	
	// Use this for initialization
	void Start () {
		startTime=Time.time;
		theX=transform.position.x;
		theY=transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(!hasStop)
		{
			// Distance grows with elapsed time squared: after 0.5 s the box is 1000 * 0.25 = 250
			// units below its start.
			transform.position=new Vector3(theX,theY-1000*(Time.time-startTime)*(Time.time-startTime),0);
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag=="groundcollider")
		{
            hasStop = true;
		}
	}
}
