using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Hub of the "x" social layer: takes the platform replies that xSocialMonitor hands on, passes
/// them to the player and friend controllers, asks the platform for what comes next through
/// xSocialExchange, and raises xPlayerInfoChangeEvent whenever the player changes.
/// </summary>
public class xSocialManager {
	
	private static xSocialManager _instance;
	
	/// <summary>
	/// Made on first use and kept for the whole session.
	/// </summary>
	public static xSocialManager instance {
		get {
			if (_instance == null)
			{
				_instance = new xSocialManager();
			}
			return _instance;
		}
	}
	
	//游戏使用的社交平台，None 为单机版（不分享、不检查登录）
	public SocialType AppSDKType = SocialType.Facebook;
	
	//自己的信息
	public xPlayerController playerController;
	
	//好朋友的信息
	public xFriendController friendController;
	
	private PHPManage _phpManage;
	private ModelSocialFriend _myfriend;
	
	public xSocialManager()
	{
		playerController = new xPlayerController();
		friendController = new xFriendController();
	}
	
	/// <summary>
	/// The PHP requests run as coroutines on the global object, so they go on across scene loads.
	/// A destroyed component is replaced on the next use.
	/// </summary>
	public PHPManage phpManage {
		get {
			if (_phpManage == null)
			{
				GameObject go = GlobalManager.instance.globalGameObject;
				_phpManage = go.GetComponent<PHPManage>();
				if (_phpManage == null)
				{
					_phpManage = go.AddComponent<PHPManage>();
				}
			}
			return _phpManage;
		}
	}
	
	public ModelSocialFriend MyfriendList {
		get {
			if (_myfriend == null)
			{
				_myfriend = new ModelSocialFriend();
			}
			return _myfriend;
		}
	}
	
	//检查登录状态：先按现在的状态刷新界面，再向平台要玩家信息（回到 initPlayerInfo）
	public void checkPlayerState()
	{
		GlobalManager.instance.globalEventController.SendxPlayerInfoChangeEvent();
		xSocialExchange.LoadUserInfo();
	}
	
	#region 平台返回
	
	/// <summary>
	/// A login reply that carries the profile logs the player in at once; one without it asks the
	/// platform for the profile.
	/// </summary>
	public void loginOK(string json)
	{
		playerController.analyzePlayerJson(json);
		
		if (playerController.isOK())
		{
			playerController.saveInLocal(playerController.getPlayerModel());
			GlobalManager.instance.globalEventController.SendxPlayerInfoChangeEvent();
			
			//登录成功后下载好朋友列表
			xSocialExchange.LoadUserFriendList();
		}
		else
		{
			xSocialExchange.LoadUserInfo();
		}
	}
	
	//注销：清掉自己和好朋友的信息
	public void logout(string json)
	{
		playerController.Logout();
		friendController.clear();
		PlayerPrefs.SetInt("xloginState", 0);
		LocalUserInfo.clearInfo();
		
		GlobalManager.instance.globalEventController.SendxPlayerInfoChangeEvent();
	}
	
	/// <summary>
	/// A reply without a profile leaves the login state as it was; the view is refreshed either way.
	/// </summary>
	public void initPlayerInfo(string json)
	{
		playerController.analyzePlayerJson(json);
		
		GlobalManager.instance.globalEventController.SendxPlayerInfoChangeEvent();
		
		if (playerController.isOK())
		{
			xSocialExchange.LoadUserFriendList();
		}
	}
	
	//好朋友列表返回后，下载他们在接下来几张地图上的记录
	public void initFriendList(string json)
	{
		friendController.analyzeJson(json);
		friendController.downRecord();
	}
	
	public void shareInfoOK(string json)
	{
		Dictionary<string, object> result = JsonReader.Deserialize<Dictionary<string, object>>(json);
		
		Debug.Log("---shareInfoOK---" + TinTool.getJsonKey(result, "result"));
	}
	
	#endregion
}
