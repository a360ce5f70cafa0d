/*
 * Runs a two-stage revive offer. showView shows the player's count for shop item 5 and drains a
 * slider over three seconds; timing out or cancelling posts "SaveBodhiTimeOut" and calls the
 * stored Closeback. If buying item 5 returns 0, a three-second countdown starts and ends with
 * "ReliveBodhi"; otherwise a one-button dialog offers shop item 11. The store's success and
 * failure events, subscribed in Start and removed in OnDestroy, then either start the countdown or
 * end the offer. showView must have set closeback before any of these paths run.
 */
using UnityEngine;

public class GameSaveMe : MonoBehaviour {

	public UISlider slider;
	public UILabel lb_threeCount;
	public UILabel lb_diamondCount;

	public GameObject panel_saveme;
	public GameObject panel_lastThree;

	private float curTime = 0;

	Closeback closeback;

	/// <summary>
	/// The offer lasts MaxTime seconds and advances by spaceTime per tick, so 3 / 0.05 gives about
	/// 60 ticks while the slider runs from 1 down to 0.
	/// </summary>
	int MaxTime = 3;
	float spaceTime = 0.05f;
	
	/// <summary>
	/// The countdown shows 3, 2, 1 and fires on the third one-second tick.
	/// </summary>
	int MaxThreeTime = 3;
	int curThreeTime = 1;
	int spaceThreeTime =1;
	
	void Start () 
	{
		GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent += this.buyDiamond_ok;
        GlobalManager.instance.globalEventController.BuyIosShopLoseEvent += this.buyDiamond_no;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	public void showView(Closeback back)
	{
		closeback = back;
		
		panel_saveme.SetActive(true);
		panel_lastThree.SetActive(false);
		

		ShopMode shopMode = GlobalManager.instance.shopController.GetShopModeByShopId(5);
		lb_diamondCount.text = shopMode.currAtt + "";

		curTime = 0f;
		// The first tick comes after 0.05 s, then one every 0.05 s until cancelled.
		InvokeRepeating("AnimationTime",spaceTime,spaceTime);
	}
	
	void AnimationTime()
	{
		curTime += spaceTime;
		// curTime accumulates in floats, so the strict comparison trips on about the 60th or 61st
		// tick; closeback runs before the slider line below, which still executes on that last
		// tick.
		if(curTime > MaxTime)
		{
			CancelInvoke("AnimationTime");
            NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
			closeback();
		}
		slider.sliderValue = (MaxTime-curTime)/MaxTime;
	}
	
	void LastThreeCount()
	{
		curThreeTime = MaxThreeTime;
		lb_threeCount.text = curThreeTime.ToString();
		
		InvokeRepeating("AnimationLastThreeCount",spaceThreeTime,spaceThreeTime);
	}
	
	
	void AnimationLastThreeCount()
	{
		// Example: the label goes 3 → 2 → 1 → 0; at 0 the repeat stops, "ReliveBodhi" is posted
		// and the label is left showing 0.
		curThreeTime -= spaceThreeTime;
		if(curThreeTime <= 0)
		{
			CancelInvoke("AnimationLastThreeCount");
            NotificationCenter.DefaultCenter.PostNotification(this, "ReliveBodhi");
			closeback();
		}
		lb_threeCount.text = curThreeTime.ToString();
	}
	
	void SaveMe()
	{
		panel_saveme.SetActive(false);
		panel_lastThree.SetActive(true);
		LastThreeCount();					
	}



	void showBank()
	{
		string stringText = GlobalManager.instance.languageController.GetLanguageByID(71,null);
		// The dialog is parented to this object's parent at z −300, and only its confirm callback
		// is wired.
		GlobalManager.instance.dialogController.showOneButtonDialog(stringText,this.transform.parent.gameObject,new Vector3(0,0,-300),yesFun);
		// Marks the global game state as a purchase in progress while the dialog is open.
		GlobelMember.myGameStat = MyGameStat.buyEvent;
		panel_saveme.SetActive(false);
		panel_lastThree.SetActive(false);
	}

	void yesFun()
	{
		Debug.Log("--------------UNITY_EDITOR-----else ------------yesFun");
		ShopMode shopMode = GlobalManager.instance.shopController.GetShopModeByShopId(11);
		GlobalManager.instance.shopController.buyShop(shopMode);
		Debug.Log("-----------------UNITY_EDITOR-----els----------yesFun");
	}
	
	void noFun()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
		closeback();
	}

    /// <summary>
    /// Reacts to every successful store purchase event, whatever its id, for as long as this
    /// component exists.
    /// </summary>
    void buyDiamond_ok(string iapId) {
        SaveMe();
	}
    void buyDiamond_no(string iapId) {
        NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
        closeback();
	}
	void btn_SaveMe()
	{
		// Stops the offer timer first so it cannot time out while a purchase or the dialog is
		// pending.
		CancelInvoke("AnimationTime");
		ShopMode shopMode = GlobalManager.instance.shopController.GetShopModeByShopId(5);
		// A state of 0 means the purchase went through; any other value opens the bank dialog.
		int state = GlobalManager.instance.shopController.buyShop(shopMode);
		if(state == 0)
		{
			SaveMe();
		}
		else
		{
			showBank();
		}
	}	
	
	void btn_toBank()
	{
		// Goes straight to the countdown without making a purchase here.
		SaveMe();
	}
	void btn_cancel()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "SaveBodhiTimeOut");
		closeback();
	}




	void OnDestroy()
	{
		GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent -= this.buyDiamond_ok;
        GlobalManager.instance.globalEventController.BuyIosShopLoseEvent -= this.buyDiamond_no;
	}


}
