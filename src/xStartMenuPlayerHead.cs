/*
 * Switches the start menu's player area between a login panel and an avatar panel according to the
 * player controller's login state. Start subscribes refreshHead to the global player-info change
 * event and OnDestroy removes it, so each refresh follows the event. When the SDK type is
 * Facebook, the player state is checked at start and again on each return from pause. The buttons
 * slide the panel out or call the static native login and logout methods.
 */
using UnityEngine;

public class xStartMenuPlayerHead : MonoBehaviour {

	
	//登陆界面管理
	public xStartMenuPlayerHeadLogin  panelLogin;
	
	//头像界面管理
	public xStartMenuPlayerHeadImage  panelHeadImage;
	
	//整个右侧界面的移动控制
	public xStartMenuPlayerHeadPanelMove  panelMove;
	
	public UILabel lb_tip;
	

	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () 
	{
		//监听信息完毕事件
		GlobalManager.instance.globalEventController.xPlayerInfoChangeEvent += refreshHead;
		
		
		// Other SDK types skip this check at start, so the panel changes only when the event
		// fires.
		if (xSocialManager.instance.AppSDKType == SocialType.Facebook)
		{
			xSocialManager.instance.checkPlayerState();
		}
		
	}
	
	void OnDestroy()
	{
		// Without this the global event would still call refreshHead on a destroyed object.
		GlobalManager.instance.globalEventController.xPlayerInfoChangeEvent -= refreshHead;
	}
	
	//根据不同的登录状态，制定不同的界面信息管理
	void initLogin()
	{
		//控制不同的界面
		panelLogin.gameObject.SetActive(true);
		panelHeadImage.gameObject.SetActive(false);
		panelMove.initicon(false);
		// The tip shows only in the logged-out layout; initHeadImage hides it.
		panelLogin.go_tip.SetActive(true);
	}
	
	void initHeadImage()
	{
		//控制不同的界面
		panelLogin.gameObject.SetActive(false);
		
		panelHeadImage.gameObject.SetActive(true);
		panelMove.initicon(true);
		panelLogin.go_tip.SetActive(false);
		//界面更新
		xPlayerModel player = xSocialManager.instance.playerController.getPlayerModel();
		// Reached only when isloginState is true, and the controller sets islogin only after
		// assigning pm, so player holds a parsed model here.
		panelHeadImage.initImage(player);
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//从后台回到前台时重新检查登录状态
	void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus is false when the app resumes, so the state is checked again only on return
		// to the foreground.
		if (!pauseStatus)
		{
			if (xSocialManager.instance.AppSDKType == SocialType.Facebook)
			{
				OutBackToMain();
			}
		}
		else
		{
		}
	}
	
	void OutBackToMain()
	{
		if (xSocialManager.instance.AppSDKType == SocialType.Facebook)
		{
			xSocialManager.instance.checkPlayerState();
		}
	}
	
	
	//头像面板滑出来
	void clickShowPanel()
	{
		panelMove.show();
	}
	
	void refreshHead()
	{
		
		if (xSocialManager.instance.playerController.isloginState())
		{
			//已经登录界面
			initHeadImage();
		}
		else{
			//还没有登陆
			initLogin();
		}
		
		// Resets the sliding panel after either layout is applied.
		panelMove.reset();
	}
	
	
	/////////////////
	//button相应函数
	
	//没有登录初始化登录界面
	void BtnLogin()
	{
		clickShowPanel();
		
	}
	
	//通过点击头像图片展示右侧面板
	void BtnImageHead()
	{
		clickShowPanel();
	}
	
	//微博登陆
	void BtnWeiBoLogin()
	{
		// Sends a fixed type string to the native login; the result arrives later through the
		// native callback, not here.
		xSocialExchange.LoginIn("1");
		
	}
	
	//facebook登陆
	void BtnFacebookLogin()
	{
		xSocialExchange.LoginIn("2");
	}
	
	
	//注销
	void Btn_Logout()
	{
		// Asks the native side to log out; this method leaves the local player state unchanged.
		xSocialExchange.Logout();
	}

}
