/*
 * Shows the friend-invite panel. showView destroys the old rows, activates the panel and, if a
 * social user is logged in, fetches friends in a coroutine: from Weibo when the social type is
 * "sina", otherwise from Facebook. A successful reply becomes up to eight row prefabs under
 * fatherParent, which are kept in listPanel and laid out by UIGrid. btn_invite sends the ticked
 * rows together with the player's own id and name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GameInviteFriend : MonoBehaviour {
	public UIGameOver 	gover;
	
	
	public GameObject		panelGameInvite;
	public GameObject			fatherParent;
	
	public List<GameInviteFriend_ManPanel> listPanel;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void showView(){
		
		// 删除列表
		for(int a = 0; a < listPanel.Count; a++){
			// Destroy takes effect at the end of the frame. listPanel itself is replaced only when
			// a friend reply is parsed.
			Destroy(listPanel[a].gameObject);
		}
		panelGameInvite.SetActive(true);
		// getFriend data
		#region
		if(ModelSocialUser.isLogin == true){
			if(new ModelSocialUser().getSocialType() == "sina"){
				StartCoroutine(HttpFriendData_weibo());
			}else
			{
				StartCoroutine(HttpFriendData_facebook());
			}
		}
		#endregion
	}
	
	private void initViewAfterHttp_weibo(string responseStr){
		JsonData jd = JsonMapper.ToObject(responseStr);
		listPanel = new List<GameInviteFriend_ManPanel>();
		// The count is capped at eight, so a total_number of 20 gives 8 and a total_number of 5
		// gives 5. Because it comes from total_number, users must hold at least that many entries.
		int length = (int)jd["total_number"] > 8 ? 8 : (int)jd["total_number"];
		for(int i = 0; i < length; i++){
				JsonData jdChild = jd["users"][i];
				GameObject prefab = Resources.Load("2dUI/Prefab/Prefab_GameInviteFriend_ManPanel") as GameObject;
				// Each row is created as a child of fatherParent, and UIGrid.Reposition lays out
				// all rows once the loop ends.
				GameObject oneInviteManPanel = NGUITools.AddChild(fatherParent, prefab);
				GameInviteFriend_ManPanel onePanel = oneInviteManPanel.GetComponent<GameInviteFriend_ManPanel>();
				// 加载数据
				onePanel.ManID 			= jdChild["id"].ToString();
				onePanel.ManName 		= jdChild["name"].ToString();
				onePanel.ManSex 		= jdChild["gender"].ToString();
				onePanel.ManImageUrl 	=  jdChild["avatar_large"].ToString();
				
				onePanel.initView();
				listPanel.Add(onePanel);
		}
		UIGrid grid = fatherParent.GetComponent<UIGrid>();
		grid.Reposition();
	}
	
	private void initViewAfterHttp_facebook(string responseStr){
		JsonData jd = JsonMapper.ToObject(responseStr);
		listPanel = new List<GameInviteFriend_ManPanel>();
		JsonData jdBigData = jd["data"];
		// Here the count is the length of the data array, capped at eight in the same way.
		int length = jd["data"].Count > 8 ? 8 : jd["data"].Count;
		for(int i = 0; i < length; i++){
				JsonData jdChild = jdBigData[i];
				GameObject prefab = Resources.Load("2dUI/Prefab/Prefab_GameInviteFriend_ManPanel") as GameObject;
				GameObject oneInviteManPanel = NGUITools.AddChild(fatherParent, prefab);
				GameInviteFriend_ManPanel onePanel = oneInviteManPanel.GetComponent<GameInviteFriend_ManPanel>();
				// 加载数据
				onePanel.ManID 			= jdChild["id"].ToString();
				// The display name comes from "username", one of the fields this request asks for.
				onePanel.ManName 		= jdChild["username"].ToString();
				onePanel.ManSex 		= jdChild["gender"].ToString();
				// The reply has no avatar field, so the picture address is built from the friend's
				// id.
				onePanel.ManImageUrl 	= "https://graph.facebook.com/" + jdChild["id"].ToString() + "/picture?type=normal";
				
				onePanel.initView();
				listPanel.Add(onePanel);
		}
		UIGrid grid = fatherParent.GetComponent<UIGrid>();
		grid.Reposition();
	}
	
	public void hideView(){
		// Hiding keeps the rows, and the next showView destroys them.
		panelGameInvite.SetActive(false);
	}
	
	/// <summary>
	/// Reads the uid and token from ModelSocialUser and requests the bilateral friend list. The
	/// body is parsed only when WWW reports no error; on an error the panel stays empty.
	/// </summary>
	IEnumerator HttpFriendData_weibo(){
		string id = new ModelSocialUser().getUID();
		string token = new ModelSocialUser().getToken();
		
		string url = "https://api.weibo.com/2/friendships/friends/bilateral.json?"
		+"access_token=" + token + "&uid=" + id;	
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
			// error
			
		}else{
			// get the data
			initViewAfterHttp_weibo(w.text);
		}
	}
	
	IEnumerator HttpFriendData_facebook(){
		string id = new ModelSocialUser().getUID();
		string token = new ModelSocialUser().getToken();
		string url = "https://graph.facebook.com/" + id + "/friends?fields=gender,name,username&access_token=" + token;
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
			// error
			
		}else{
			// get the data
			initViewAfterHttp_facebook(w.text);
		}
	}
	
	/// <summary>
	/// Collects the selected friends as id and name pairs and sends them to the server as an invite.
	/// </summary>
	private void btn_invite(){
		// 转化成json数据
		phpInvateMan pim = new phpInvateMan();
		pim.player = new phpMan();
		pim.player.id = new ModelSocialUser().getUID();
		pim.player.name = new ModelSocialUser().getName();
		pim.friends = new List<phpMan>();
		
		// Only rows toggled on by click_panel are added, so with none selected, friends is sent as
		// an empty list.
		for(int i = 0; i < listPanel.Count; i++){
			if(listPanel[i].isSelect == true){
				phpMan man = new phpMan();
				man.id 		= listPanel[i].ManID;
				man.name 	= listPanel[i].ManName;
				pim.friends.Add(man);
			}
		}
		StartCoroutine(PHPManage.setMessageAction(pim));
	}
	
	private void btn_canel(){
	}
	
	private void getTestFriendData(){
	}
}
