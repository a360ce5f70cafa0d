/*
 * Start runs showView, which credits points, starts the count-up animations, fills the ranking
 * rows through GameOver_Endless_GUI and starts the upload. Start also registers the home action
 * with EscapeKeyInfo. _distanceList must be filled with this run's distance and every listed
 * player's distance before getRank is called. showView uses initBottomViewTest, which is keyed on
 * xSocialManager, while initBottomView is keyed on ModelUser instead.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// End screen for endless mode. It counts up points and distance, pays the points into the coin
/// total, ranks the player against the listed players and uploads the run.
/// </summary>
public class GameOver_Endless : MonoBehaviour {
	public Transform pos1;
	public Transform pos2;
	public Transform pos3;
	public Transform pos4;	
	
	public UILabel 		lb_less_point;
	public UILabel 		lb_less_distance;
	
	public UILabel 		lb_less_player_distance;
	public GameObject	go_btnplayerAgain;
	private Vector3 tempVector ; 
	int curEndLessPoint = 0;
	int curEndLessDistance = 0;
	
	public GameObject go_btn3_share;
	public GameObject go_btn3_home;
	
	public GameOver_Endless_card user_card;
	public GameOver_Endless_card[] cards;
	
	List<int> _distanceList;
	private int _distance;
	
	// show score and point animation
	void Start () {
		showView();

		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0, this.EKA_btnLess_Home));	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void showView(){
		int getPoint = PlayerScore.GetGold(PlayerScore.GetScore(0));
		int distance = RunDistant.GetRunDistant();
		
		initResultPanel(getPoint, distance);
		initBottomViewTest(distance);
		// Uploads the run that Recorder has just saved, where the friends download it from.
		gameObject.AddComponent<PlayerData>().UploadPlayerData(GlobelMember.player.id, GlobelMember.LoadedEL);
		
		// Without a social SDK, share is hidden and home is moved to a fixed position.
		if(xSocialManager.instance.AppSDKType == SocialType.None){
			go_btn3_share.SetActive(false);	
			go_btn3_home.transform.localPosition = new Vector3(0,34.46584f,0);
		}else{
			go_btn3_share.SetActive(true);
			go_btn3_home.SetActive(true);
		}
	}
	
	public void initBottomViewTest(int distance){
		GameOver_Endless_GUI overGUI = gameObject.GetComponent<GameOver_Endless_GUI>();
		overGUI.initView();
		
		if(xSocialManager.instance.playerController.isOK()){
			
			#region 游戏内我的最远超越排名
			// 先把我和他们的玩家记录下
			_distanceList = new List<int>();
			_distanceList.Add(distance);
			foreach(UserInfo otherPlayer in GlobelMember.playerList){
				_distanceList.Add(otherPlayer.runDistant);
			}
			#endregion
			
			
			xPlayerModel tempPlayer = xSocialManager.instance.playerController.getPlayerModel();
			// Only "male" maps to 1, and every other gender value maps to 0.
			int genderTemp = tempPlayer.gender == "male" ? 1 : 0;
			overGUI.showUser(tempPlayer.name, genderTemp , distance+"M", tempPlayer.headurl,false,getRank(distance));
			
			for(int a = 0; a < GlobelMember.playerList.Count; a++){
				UserInfo player = GlobelMember.playerList[a];
				// Friends get their avatar and a false flag only when ModelSocialFriend.isFriend
				// is set. Otherwise they get an empty image and a true flag.
				if(ModelSocialFriend.isFriend == true){
					overGUI.showFriend(player.name,player.sex,player.runDistant + "M",player.headImage, false, getRank(player.runDistant));
					
				}else{
					overGUI.showFriend(player.name,player.sex,player.runDistant + "M",string.Empty ,true, getRank(player.runDistant));
				}
			}
		}else
		{
			#region 游戏内我的最远超越排名
			// 先把我和他们的玩家记录下
			_distanceList = new List<int>();
			_distanceList.Add(distance);
			foreach(UserInfo otherPlayer in GlobelMember.playerList){
				_distanceList.Add(otherPlayer.runDistant);
			}
			#endregion
			
			// Without a logged-in player, the user row uses the fixed name "Bodhi", gender 1 and
			// no avatar.
			overGUI.showUser("Bodhi", 1 , distance+"M", string.Empty,true, getRank(distance));
			
			for(int a = 0; a < GlobelMember.playerList.Count; a++){
				UserInfo player = GlobelMember.playerList[a];
				
				overGUI.showFriend(player.name,player.sex,player.runDistant + "M",string.Empty ,true, getRank(player.runDistant));
				
				
			}
		}
 	}
	
	public void initBottomView(int distance){
		GameOver_Endless_GUI overGUI = gameObject.GetComponent<GameOver_Endless_GUI>();
		overGUI.initView();
		
		if(ModelUser.isLogin == true){
			
			#region 游戏内我的最远超越排名
			// 先把我和他们的玩家记录下
			_distanceList = new List<int>();
			_distanceList.Add(distance);
			foreach(UserInfo otherPlayer in GlobelMember.playerList){
				_distanceList.Add(otherPlayer.runDistant);
			}
			#endregion
			
			overGUI.showUser(ModelUser.getName(), ModelUser.getGender(), distance+"M",ModelUser.getHeadImageUrl(),false,getRank(distance));
			
			for(int a = 0; a < GlobelMember.playerList.Count; a++){
				UserInfo player = GlobelMember.playerList[a];
				if(ModelUser.isFriend == true){
					overGUI.showFriend(player.name,player.sex,player.runDistant + "M",player.headImage, false, getRank(player.runDistant));
					
				}else{
					overGUI.showFriend(player.name,player.sex,player.runDistant + "M",string.Empty ,true, getRank(player.runDistant));
				}
			}
		}else
		{
			
			#region 游戏内我的最远超越排名
			// 先把我和他们的玩家记录下
			_distanceList = new List<int>();
			_distanceList.Add(distance);
			foreach(UserInfo otherPlayer in GlobelMember.playerList){
				_distanceList.Add(otherPlayer.runDistant);
			}
			#endregion
			
			overGUI.showUser("Bodhi", 1 , distance+"M", string.Empty,true, getRank(distance));
			
			for(int a = 0; a < GlobelMember.playerList.Count; a++){
				UserInfo player = GlobelMember.playerList[a];
				
				overGUI.showFriend(player.name,player.sex,player.runDistant + "M",string.Empty ,true, getRank(player.runDistant));
			}
		}
 	}
	
	
	
	// 按照从大到小排序。  500 300 ,100 - 4
 	int getRank(int distance){
		// The rank is 1 plus the number of entries strictly greater than distance, so equal
		// distances share a rank. A null list gives 0, and a distance that is not in the list
		// gives 1.
		if(_distanceList == null){
			return 0;
		}
		
		//先排序
		_distanceList.Sort();
		
		
		int rank = 1;
		int rankTemp = 1;
		// The loop walks the ascending list from the top. For 100, 300, 300, 500 and distance 300,
		// 500 fails and rankTemp becomes 2, then the top 300 matches, so the rank is 2 for both
		// 300s.
		for(int i = _distanceList.Count; i > 0; i--){
			if(i < _distanceList.Count && _distanceList[i-1] == _distanceList[i]){
				if(_distanceList[i-1] == distance){
					rank = rankTemp;
					break;
				}else{
					rankTemp ++;
				}
				
			}else{
				if(_distanceList[i-1] == distance){
					rank = rankTemp;
					break;
				}else{
					rankTemp ++;
				}
				
			}
		}
		
		return rank;
	}
	
	private List<UserInfo> Resort(List<UserInfo> listUser){
		
		
		return null;
	}
	
	
	private void initResultPanel(int point,int distance){
		curEndLessPoint = point;
		curEndLessDistance = distance;
		
		// The points are added to the stored coin total at once, so each call of showView credits
		// them again.
		int money = GlobalManager.instance.playerInfoController.GetCoin() + point;
		GlobalManager.instance.playerInfoController.SetCoin(money);
		
		// The labels start at 0 so that AnimationNumberUp counts up to the stored values.
		lb_less_point.text = 0.ToString();
		lb_less_distance.text = 0.ToString();
		
		showResultAnimation();
	}
	
	private void showResultAnimation(){
		lb_less_distance.gameObject.GetComponent<AnimationNumberUp>()
			.AnimationAction(curEndLessDistance,0);
		lb_less_point.gameObject.GetComponent<AnimationNumberUp>()
			.AnimationAction(curEndLessPoint,1.1f);
	}
	
	
	private void EKA_btnLess_Home()
	{
		// Needs an object named "MainGameControl" in the scene.
		GameObject controlObject = GameObject.Find("MainGameControl");
		MainGameControl mainGameControl = controlObject.GetComponent<MainGameControl>();
		mainGameControl.QuitGame();
	}
}
