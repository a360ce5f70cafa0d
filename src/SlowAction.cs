/*
 * Turns a runner named "Bodhi" into a rider when it touches this pickup. An AI runner replays the
 * tool type recorded for it, while a human uses the preset type or a random one and records that
 * choice through Recorder. The chosen type picks a prefab, which is spawned at the runner's
 * position and becomes the runner's parent; the new mount gets the runner's info, its AI flag and
 * a link back to the runner. The pickup then spawns an effect and destroys itself.
 */
using UnityEngine;

public class SlowAction : MonoBehaviour {
	/// <summary>
	/// In endless mode only a runner whose info id equals this value can trigger the pickup.
	/// </summary>
	public string belongID;
	/// <summary>
	/// Stays -1 until chosen; a value of 0 to 3 set beforehand is used as-is for a human runner.
	/// </summary>
	public int type = -1;
		
	void Start() {
	}


	void OnTriggerEnter(Collider co)
	{
		if(co.name == "Bodhi")
		{
			// Returning here leaves the pickup in place, so another runner can still take it.
			if(co.GetComponent<NewFingerControl>().info.id != belongID && GameObject.Find ("MainGameControl").GetComponent<MainGameControl>().IsEndless () )
			{
				return;
			}
			Vector3 newPosition = co.transform.position;
			GameObject ridePrefab = null;
			GameObject ride = null;
			if(co.GetComponent<NewFingerControl>().isAI)
			{

				// An AI replays its next recorded tool value; -1 means nothing was recorded, so
				// the pickup is left untouched.
				type = int.Parse(co.GetComponent<NewFingerControl>().GetNextToolRecords().val);
				if(type == -1)
					return;

			}
			else
			{
				if(type <0)
				type = Random.Range (0,4); 
				// Recorded under the pickup's name so an AI can later replay the same type.
				co.GetComponent<Recorder>().AddToolRecord(transform.name,type.ToString());
				co.GetComponent<BodhiControl>().ShutCitie();
				NotificationCenter.DefaultCenter.PostNotification(this ,"DestroyForceField");
				co.GetComponent<BodhiControl>().OpenCitie();
				Transform trail = co.transform.FindChild("tuowei_Final(Clone)");
				if(trail != null)
				Destroy(trail.gameObject);

			}
				
			switch(type)
			{
				// change as ostrich
			case 0:
				ridePrefab = Resources.Load("Ostrich") as GameObject;
				co.GetComponent<BodhiControl> ().BodhiChangeState(bodhiRunState.ostrich);
				ride = Instantiate(ridePrefab,newPosition,ridePrefab.transform.rotation) as GameObject;
				// Parenting the runner to a bone of the mount makes it follow the mount's
				// animation.
				co.transform.parent = ride.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("ostrich_bodhi");
				ride.GetComponent<NewFingerControl>().info = co.GetComponent<NewFingerControl>().info;
				ride.GetComponent<BodhiControl>().childBodhi = co.gameObject;
				break;
				// change as rabbit
			case 1:
				ridePrefab = Resources.Load("Rabbit")as GameObject;
				co.GetComponent<BodhiControl> ().BodhiChangeState(bodhiRunState.rabbit);
				
				ride = Instantiate(ridePrefab,newPosition,ridePrefab.transform.rotation) as GameObject;
				co.transform.parent = ride.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("rabbit_bodhi");
				ride.GetComponent<NewFingerControl>().info = co.GetComponent<NewFingerControl>().info;
				ride.GetComponent<BodhiControl>().childBodhi = co.gameObject;
				break;
				// change as motorcycle
			case 2:
				ridePrefab = Resources.Load("Motorcycle")as GameObject;
				co.GetComponent<BodhiControl> ().BodhiChangeState(bodhiRunState.motorcycle);
				
				ride = Instantiate(ridePrefab,newPosition,ridePrefab.transform.rotation) as GameObject;
				co.transform.parent = ride.transform.FindChild("motorcycle").FindChild("bodhi_motorcycle");
				ride.GetComponent<NewFingerControl>().info = co.GetComponent<NewFingerControl>().info;
				ride.GetComponent<BodhiControl>().childBodhi = co.gameObject;
				// Zeroes the runner's rotation relative to its new parent so it lines up with the
				// motorcycle.
				co.transform.localEulerAngles = new Vector3(0,0,0);
				break;
				// change as skateboard
			case 3:
				ridePrefab = Resources.Load("Skateboard")as GameObject;
				co.GetComponent<BodhiControl> ().BodhiChangeState(bodhiRunState.skateboard);
				
				ride = Instantiate(ridePrefab,newPosition,ridePrefab.transform.rotation) as GameObject;
				ride.GetComponent<BodhiControl> ().BodhiChangeState(bodhiRunState.skateboardEnter);
				co.transform.parent = ride.transform.FindChild("skateboard_bodhi").FindChild("skateboard_bodhi");
				ride.GetComponent<NewFingerControl>().info = co.GetComponent<NewFingerControl>().info;
				ride.GetComponent<BodhiControl>().childBodhi = co.gameObject;
				break;

			}
			
			// prevent the collider between paretnt and the new son
			if(type >= 0 && type <= 3)
			{
			// Stops the runner and its new mount from colliding; layer 9 also stops colliding with
			// itself, for every object on it.
			Physics.IgnoreCollision(co.collider,ride.collider);
			Physics.IgnoreLayerCollision(9,9,true);
			}
			
			// A replayed type outside 0 to 3 leaves ride null, so this guard and the range check
			// above both skip it.
			if(ride != null)
			ride.GetComponent<NewFingerControl>().isAI = co.GetComponent<NewFingerControl>().isAI; 
			
			Instantiate(Resources.Load("ShowPartical"), transform.position + new Vector3(0,30,-50), transform.rotation);
			// Removing the pickup after use keeps it from triggering twice.
			Destroy(gameObject);

			
		}
	}
	

}
