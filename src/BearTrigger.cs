/*
 * Marks a spot where a bear appears once Bodhi passes it on x. The first trigger takes the local
 * player's id and clones itself once per player-list entry, giving each clone that entry's id. A
 * translucent bear spawns only for the matching id, and the trigger then removes itself unless the
 * game is over.
 */
using UnityEngine;

public class BearTrigger : MonoBehaviour {
	GameObject bodhi;
	float distance;
	/*不管爛爛多久都會抓到,限於在房裡,所以做個id 來判斷
	 * Mob_bear其屬物件(Bear跟進入房內的大茶綁定)
	 * */
	public string belongID = string.Empty;//房內id
	
	// Use this for initialization
	void Start () {
		bodhi = GameObject.Find("Bodhi");
		// The Bear child only marks the spawn offset along z; its distance is kept and the child
		// is removed.
		distance = this.transform.FindChild("Bear").transform.localPosition.z;
		
		Destroy(this.transform.FindChild("Bear").gameObject);
		
		// Clones get their belongID right after Instantiate, before their Start runs, so they skip
		// this branch and do not clone again.
		if(belongID == string.Empty){
			belongID = GlobelMember.player.id;
			
			int listCount = GlobelMember.playerList.Count;
			
			while((--listCount) >= 0) {
				GameObject clone = Instantiate(Resources.Load("BearTrigger")
					, this.transform.position, this.transform.rotation) as GameObject;
				clone.name = this.name;
				clone.GetComponent<BearTrigger>().belongID = GlobelMember.playerList[listCount].id;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(bodhi.transform.position.x >= this.transform.position.x && !MainGameControl.IsGameOver){
			if(!MainGameControl.IsGameOver && bodhi.GetComponent<NewFingerControl>().info.id == belongID){
				GameObject bear = Instantiate(Resources.Load("Bear")
					, this.transform.position, this.transform.rotation) as GameObject;
				bear.GetComponent<BearController>().belongID = belongID;
				

				foreach(MeshRenderer rend in bear.GetComponentsInChildren<MeshRenderer>()){
					rend.material.color = new Color(rend.material.color.r,rend.material.color.g,rend.material.color.b,0.2f);
				}
				//要出來提示玩家來抓我們了吧
				bear.transform.Translate(0, 0, distance);
			}

			Destroy(this.gameObject);
		}
	}
}
