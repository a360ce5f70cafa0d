/*
 * Handles the revive offer and hands off to a separate countdown. showView stores two callbacks,
 * shows the player's count for shop item 5 and drains a slider over three seconds. A successful
 * buy of item 5, or a store success event after the bank dialog buys item 11, calls showthree. A
 * timeout, a store failure or noFun posts "SaveBodhiTimeOut" and calls closeback. Store events are
 * subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

public class GameSaveMe_saveme : MonoBehaviour {
	public UISlider slider;
	public UILabel lb_diamondCount;
	
	public GameObject panel_saveme;
	
	private float curTime = 0;
	
	Closeback closeback;
	/// <summary>
	/// Callback that hands control over to the countdown stage.
	/// </summary>
	Closeback showthree;
	
	/// <summary>
	/// Three seconds at 0.05 s per tick is about 60 ticks.
	/// </summary>
	int MaxTime = 3;
	float spaceTime = 0.05f;

	void Start () 
	{

		GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent += this.buyDiamond_ok;
        GlobalManager.instance.globalEventController.BuyIosShopLoseEvent += this.buyDiamond_no;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void showView(Closeback back,Closeback showthree)
	{
		closeback = back;

		this.showthree = showthree;
		
		ShopMode shopMode = GlobalManager.instance.shopController.GetShopModeByShopId(5);
		lb_diamondCount.text = shopMode.currAtt + "";
		
		curTime = 0f;
		InvokeRepeating("AnimationTime",spaceTime,spaceTime);
	}
	
	void AnimationTime()
	{
		curTime += spaceTime;
		if(curTime > MaxTime)
		{
			CancelInvoke("AnimationTime");
            NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
            closeback();
		}
		// The fill is the share of time left: at curTime 1.5 the slider shows 0.5.
		slider.sliderValue = (MaxTime-curTime)/MaxTime;
	}

	void showBank()
	{
		string stringText = GlobalManager.instance.languageController.GetLanguageByID(71,null);
		GlobalManager.instance.dialogController.showOneButtonDialog(stringText,this.transform.parent.gameObject,new Vector3(0,0,-300),yesFun);
		// Marks the global game state as a purchase in progress while the dialog is open.
		GlobelMember.myGameStat = MyGameStat.buyEvent;
		panel_saveme.SetActive(false);
	}

	/// <summary>
	/// Confirming the bank dialog buys the diamond pack (shop item 11); the store answers through
	/// buyDiamond_ok or buyDiamond_no.
	/// </summary>
	void yesFun()
	{
		ShopMode shopMode = GlobalManager.instance.shopController.GetShopModeByShopId(11);
		GlobalManager.instance.shopController.buyShop(shopMode);
	}
	
	void noFun()
	{
        NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
        closeback();
	}

	/// <summary>
	/// Ignores the id, so any successful store purchase moves on to the countdown.
	/// </summary>
	void buyDiamond_ok(string iapId) {
        showthree();
	}
    void buyDiamond_no(string iapId) {
        NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
        closeback();
    }


	void btn_SaveMe()
	{
		// Taps are ignored while MainGameControl reports the game as paused, and the offer timer
		// keeps running meanwhile.
		if (GameObject.Find ("MainGameControl").GetComponent<MainGameControl>().IsGamePause ()) 
		{
			return ;
		}

		// Stops the timer before buying so the offer cannot time out mid-purchase.
		CancelInvoke("AnimationTime");
		ShopMode shopMode = GlobalManager.instance.shopController.GetShopModeByShopId(5);
		int state = GlobalManager.instance.shopController.buyShop(shopMode);
		if(state == 0)
		{
			showthree();
		}
		else
		{
			showBank();
		}
	}

	void OnDestroy()
	{
		GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent -= this.buyDiamond_ok;
		GlobalManager.instance.globalEventController.BuyIosShopLoseEvent -= this.buyDiamond_no;
	}
}
