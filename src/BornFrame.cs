/*
 * Acts as a trigger zone: when an object tagged Player enters, it spawns the Bodhi prefab from
 * Resources at the child BornPoint's x and y, then destroys itself.
 */
using UnityEngine;

public class BornFrame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos(){
		Gizmos.DrawWireCube(transform.FindChild("BornPoint").transform.position,new Vector3(10,10,10));
	}

	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			CreatTheFriend(transform.FindChild("BornPoint").position);
			Destroy(gameObject);
		}
	}

	void CreatTheFriend(Vector3 pos){
		GameObject friend = Instantiate(Resources.Load("Bodhi"))as GameObject;
		// Only x and y come from BornPoint; z is forced to a fixed depth.
		friend.transform.position = new Vector3(pos.x,pos.y,43.11243f);
		// The new Bodhi does not collide with the one the camera follows.
		Physics.IgnoreCollision(Camera.mainCamera.GetComponent<CameraMoveControl>().bodhi.collider,friend.collider);
	}
}
