using UnityEngine;

/// <summary>
/// Marks the ground piece it touches for erasing, then removes itself; the touched object must
/// carry GroundReact.
/// </summary>
public class Eraser : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag=="groundcollider"||coll.tag=="groundcolliderr")
		{
			coll.gameObject.GetComponent<GroundReact>().GroundChangeState(GroundState.erase);
			Destroy(gameObject);	
		}
	}
}
