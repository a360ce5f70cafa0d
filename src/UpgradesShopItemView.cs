/*
 * One row of the upgrades list. init fills the icon, description, cost and level progress, shows a
 * max badge once the level is full, and slides the row in on its first call only. onBuy asks the
 * shop controller to buy the entry and passes the result to the callback handed over by ShopView.
 */
using UnityEngine;

public class UpgradesShopItemView : MonoBehaviour {

	public UISprite _iconSp;
	public UISprite _payModeSp;

	public UILabel _decTxt;
	public UILabel _needCoinTxt;
	
	public UILabel _btnTxt;
	
	public UISlider _process;

	public GameObject _btnObj;
	public GameObject _maxSignObj;

	private ShopMode shopMode;
	
	/// <summary>
	/// Set by the first init, so later re-initialisations skip the slide-in and the badge pop.
	/// </summary>
	private bool isShow = false;
	
	private ShopView.CallBack payResult;		//this a call back function of the result of the pay, succeed or not
	private int curPayResult = 0;				//no result

	Vector3 maxSignSize;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void init(ShopMode shopMode,float time,ShopView.CallBack payResult)
	{
		this.shopMode = shopMode;			
		this.payResult = payResult;
		//icon,dec,currLevel,maxLevel
		bool max = (shopMode.currLevel/shopMode.maxLevel == 1);
		_iconSp.spriteName  = shopMode.icon;
		_iconSp.transform.localScale = new Vector3(_iconSp.GetAtlasSprite().inner.width,_iconSp.GetAtlasSprite().inner.height,1);
		
		//money show image, not show text
		string payModeName = ShopView.payModeSpName(shopMode.payType);
		NGUITools.SetActive(_payModeSp.gameObject,!string.IsNullOrEmpty(payModeName) && !max);
		if(!string.IsNullOrEmpty(payModeName))_payModeSp.spriteName  = payModeName;

		_decTxt.text = shopMode.describe;
		_btnTxt.text = GlobalManager.instance.languageController.GetLanguageByID(19);
		_needCoinTxt.text = shopMode.coin.ToString();
		NGUITools.SetActive(_needCoinTxt.gameObject,!max);
		
		// Float division, so level 2 of 5 fills the slider to 0.4.
		_process.sliderValue = (float)shopMode.currLevel/(float)shopMode.maxLevel;
		
		NGUITools.SetActive(_btnObj,!max);
		
		//max,change to max flash
		if(max)
		{
			if(!isShow)
			{
				maxShow();
			}
			else
			{
				NGUITools.SetActive(_maxSignObj,true);
			}
		}
		else
		{
			NGUITools.SetActive(_maxSignObj,false);
		}
		
		//show animation
		if(!isShow)
		{
			// Drops any slide-in still pending, then parks the row off screen at x = -1000.
			CancelInvoke();
			transform.localPosition = new Vector3(-1000,transform.localPosition.y,transform.localPosition.z);
			// ShopView passes the row index, so row 3 starts sliding 0.6 seconds after init.
			Invoke("startAnimation",time*0.2f);
		}
		isShow = true;
	}
	
	private void startAnimation()
	{
		TweenPosition tp = TweenPosition.Begin(gameObject,0.2f,new Vector3(0,transform.localPosition.y,transform.localPosition.z));
		tp.method = UITweener.Method.EaseInOut;
	}
	
	private void maxShow()
	{
		// Shrinks the badge to 80% of its current scale, then tweens it back to full size over
		// 0.25 seconds.
		maxSignSize = _maxSignObj.transform.localScale;
		_maxSignObj.transform.localScale = maxSignSize * 0.8f;
		NGUITools.SetActive(_maxSignObj,true);
		TweenScale.Begin(_maxSignObj,0.25f,maxSignSize);
	}
	
	private void onBuy()
	{
		// Before buying, hands EKA_DestroyTwoButtonDialogOfBuy to
		// EscapeKeyInfo.DelaySetKeyActivity with zero delay.
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, EKA_DestroyTwoButtonDialogOfBuy));
		curPayResult = GlobalManager.instance.shopController.buyShop(shopMode);
		
		if(payResult != null)
		{
			payResult(curPayResult);
		}
	}

	void EKASetInOtherScripts()
	{
		GameObject PSMN = GameObject.Find("Panel  Start Menu new");
		if(PSMN != null)
		{
			GameStarMenuUI PSM = PSMN.GetComponent<GameStarMenuUI>();
			if(PSM != null)
			{
				PSM.EKA_click_Back();
			}
			else
			{
				EscapeKeyInfo.SetEKeyActivity(null);
				Debug.LogError("gsmu is null");
			}
		}
		else
		{
			EscapeKeyInfo.SetEKeyActivity(null);
			Debug.LogError("PSMN is null");
		}
	}

	//if buy and no gold, than close twobuttondialog
	void EKA_DestroyTwoButtonDialogOfBuy()
	{
		// The dialog is found by the name Unity gives an instantiated clone of its prefab.
		GameObject tbd = GameObject.Find("Prefab_Dialog_TwoButton(Clone)");
		if(tbd!=null)
		{
			NGUITools.Destroy(tbd);
		}
		EKASetInOtherScripts();
	}
}
