using UnityEngine;

/// <summary>
/// Spawns a prefab once, the first frame the object named "Bodhi" reaches or passes this trigger's
/// x position.
/// </summary>
public class UHTrigger : MonoBehaviour {
	
	public bool isKillSelf=false;
	GameObject bodhi=null;
	GameObject ufoPoint=null;
	
	bool hasTriggered=false;
	public string world="u";
	
	// Use this for initialization
	void Start () {
		// Destroy takes effect at frame end, so the lookups below still run on a killed trigger.
		if(isKillSelf)
			Destroy(this.gameObject);
		
		bodhi=GameObject.Find("Bodhi");
		// A child named "UFOPoint" must exist, or this throws and Update later fails on a null
		// reference.
		ufoPoint=transform.FindChild("UFOPoint").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// The hasTriggered flag latches after the first pass, so the spawn and notification happen only
		// once per trigger.
		if(bodhi.transform.position.x>=this.gameObject.transform.position.x && !hasTriggered){
			hasTriggered=true;
			// World "u" spawns UFO at UFOPoint; "c" spawns Hole shifted by a fixed offset; any
			// other value spawns nothing but still posts the notification.
			if( world=="u"  ){
				Instantiate(Resources.Load("UFO"),ufoPoint.transform.position,Quaternion.identity);
			}
			else if(world=="c" ){
				Vector3 offset=new Vector3(360.289f,-172.1531f,36.12459f);
				Instantiate(Resources.Load("Hole"),   ufoPoint.transform.position+offset  ,  Quaternion.identity );
			}
			
			NotificationCenter.DefaultCenter.PostNotification(this, "HideSoloButton");
		}
	}
	
	void OnDrawGizmos(){
		Vector3 offset=new Vector3(267,70,-18.6744f);
		
		Gizmos.color=Color.red;
		Gizmos.DrawSphere(this.transform.position,10f);
		Gizmos.DrawCube(transform.FindChild("UFOPoint").transform.position,new Vector3(10,10,10));
		
		
		
		
		Gizmos.color=Color.green;
		Gizmos.DrawCube(transform.FindChild("UFOPoint").transform.position+offset,new Vector3(10,500,10));
	}
	
}
