/*
 * Runs a friend picker with a row of top slots and a list of candidates below. Start fills the
 * candidates from a fixed five-entry test list and readies the slots. Tapping a candidate puts it
 * into the first empty slot and marks it selected; tapping a filled slot removes it and clears
 * both. items_select tracks which candidates sit in slots. The GO button starts the endless run,
 * shows the pause object and hides this picker.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameChoiceFriends_Manager : MonoBehaviour {

	public GameChoiceFriends_item_top[] items_top;
	public GameChoiceFriends_item_down[] items_down;

	public List<GameChoiceFriends_item_down> items_select;

	public GameObject go_GamePause;

	void Start () {
		initView ();
	}
	
	void Update () {
	
	}


	void initView(){
		for(int i=1;i<items_top.Length;i++){
			items_top[i].showView(0);
		}
		items_top[0].showView(1);

		items_select = new List<GameChoiceFriends_item_down>();


		List<FriendData> fds = getTestFriendsData();
		for(int j=0;j<fds.Count;j++){
			// items_down must hold at least as many entries as the list returns, five here.
			items_down[j].initView(fds[j]);
		}


	}

	//添加朋友
	void addTopItem(GameChoiceFriends_item_down idown){
		bool isSelected = false;
		foreach(GameChoiceFriends_item_down selected in items_select){
			if(selected==idown){
				isSelected=true;
				break;
			}
		}
		if(isSelected){
			return;
		}


		foreach(GameChoiceFriends_item_top itop in items_top){
			// If no slot is empty, the candidate is neither recorded nor marked selected.
			if(itop.isNull){
				items_select.Add(idown);

				itop.show(idown);
				idown.isSelect = true;
				break;
			}
		}
	}
	//删除朋友
	void deleteTopItem(GameChoiceFriends_item_top itop){
		foreach(GameChoiceFriends_item_down idown in items_select){
			if(idown == itop.curidown){
				// The break right after Remove is required, because continuing a foreach over a
				// modified List throws.
				items_select.Remove(idown);
				
				itop.clear();
				idown.clear();
				break;
			}
		}
	}

	void btnClickTopItem(GameObject obj){
		// The tapped object is expected two levels below the slot that carries the component.
		GameChoiceFriends_item_top gcst = obj.transform.parent.parent.gameObject.GetComponent<GameChoiceFriends_item_top>();
		deleteTopItem(gcst);
	}

	void btnClickDownItem(GameObject obj){
		GameChoiceFriends_item_down gdt = obj.transform.parent.parent.gameObject.GetComponent<GameChoiceFriends_item_down>();
		if(!gdt.isSelect){
			addTopItem(gdt);
		}
	}

	List<FriendData> getTestFriendsData(){
		List<FriendData> fds = new List<FriendData>();
		FriendData fd = new FriendData();

		fd.name = "tester1";
		fd.picUrl = "http://192.168.1.126/mini/uploads/1.jpg";
		fd.isMan = true;

		fds.Add(fd);

		fd = new FriendData ();
		fd.name = "tester2";
		fd.picUrl = "http://192.168.1.126/mini/uploads/2.jpg";
		fd.isMan = true;

		fds.Add(fd);

		fd = new FriendData ();
		fd.name = "tester3";
		fd.picUrl = "http://192.168.1.126/mini/uploads/3.jpg";
		fd.isMan = true;
		
		fds.Add(fd);

		fd = new FriendData ();
		fd.name = "tester4";
		fd.picUrl = "http://192.168.1.126/mini/uploads/4.jpg";
		fd.isMan = false;
		
		fds.Add(fd);

		fd = new FriendData ();
		fd.name = "tester5";
		fd.picUrl = "http://192.168.1.126/mini/uploads/5.jpg";
		fd.isMan = false;
		
		fds.Add(fd);

		return fds;
	}


	void btnClick_GO(){
		GameObject.Find ("MainGameControl").GetComponent<MainGameControl> ().GameEndLessStartRun ();
		go_GamePause.SetActive (true);
		gameObject.SetActive (false);
	}
}
