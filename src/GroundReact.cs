using UnityEngine;

public class GroundReact : MonoBehaviour {
	
	public GroundState theGroundState;
	
	public GameObject bodhi;
	
	public int destroyDistant;
	
	public Material le;
	public Material ri;
	
	private CreatGround1 groundCreator;
	
	// Use this for initialization
	void Start () {
		bodhi=GameObject.FindGameObjectWithTag("Player");
		
		theGroundState=GroundState.normal;
		
		groundCreator=GameObject.Find("CreatGround").GetComponent<CreatGround1>();
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Takes the tile out of the generator's list before destroying it, so the list never keeps
		// a destroyed entry.
		if(bodhi.transform.position.x-transform.position.x>destroyDistant){
			groundCreator.groundList.Remove(gameObject);
			Destroy(gameObject);
		}
	}
	
	public void GroundChangeState(GroundState gs){
		// Re-entering the current state does nothing, so an erase runs only once.
		if(theGroundState!=gs){
			theGroundState=gs;
			switch(gs){
				case GroundState.normal:
			 		break;
			 	case GroundState.erase:
					int index = groundCreator.groundList.IndexOf(gameObject);
					// The left neighbour gets the "left" edge texture and the right neighbour the
					// "right" one before this tile leaves the list, because removing it first
					// would shift the indices. The first and last tiles have only one neighbour.
					if(index > 0)
						groundCreator.groundList[index - 1].GetComponent<GroundReact>().changeTex("left");
					if(index < groundCreator.groundList.Count - 1)
						groundCreator.groundList[index + 1].GetComponent<GroundReact>().changeTex("right");
					groundCreator.groundList.Remove(gameObject);
					Destroy(gameObject); 
			 		break;
			 	default:
			 		break;
			}
		}
	}
	
	public void changeTex(string tex){
		if(tex == "left"){
			// "left" maps to ri and "right" to le.
			renderer.material = ri;
		}else if(tex == "right"){
			renderer.material = le;
		}
	}
}
