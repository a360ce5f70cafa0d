using UnityEngine;

/// <summary>
/// The Transmit piece: the first frame the object named "Bodhi" reaches or passes its x position it
/// sends the run on to the world <c>world</c>, as UHTrigger and the hole do for the special worlds:
/// the map becomes that world's "0" map and MainGame3D is loaded again, going on with the next
/// segment. A piece that MainGameControl flags with isKillSelf removes itself.
/// </summary>
public class TransmitAction : MonoBehaviour {
	
	public bool isKillSelf=false;
	public string world="y";
	
	GameObject bodhi=null;
	
	bool isTransmit=false;
	
	// Use this for initialization
	void Start () {
		// Destroy takes effect at frame end, so the lookup below still runs on a killed piece.
		if(isKillSelf)
			Destroy(this.gameObject);
		
		bodhi=GameObject.Find("Bodhi");
	}
	
	// Update is called once per frame
	void Update () {
		// Latches, so the world change happens once per piece.
		if(bodhi.transform.position.x>=this.gameObject.transform.position.x && !isTransmit && !isKillSelf){
			isTransmit=true;
			
			NotificationCenter.DefaultCenter.PostNotification(this, "HideSoloButton");
			NotificationCenter.DefaultCenter.PostNotification(this, "InActiveAI");
			
			GlobelMember.LoadedLevel = world + "0";
			GameObject.Find("MainGameControl").GetComponent<MainGameControl>().changeScense(string.Empty);
			Application.LoadLevel("MainGame3D");
		}
	}
}
