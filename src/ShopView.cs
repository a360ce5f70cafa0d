/*
 * Runs a tabbed shop panel that slides in and out, keeps the coin and diamond labels current, and
 * fills the bank or upgrades list with item rows built from shop controller data. show records the
 * pay mode and tweens _flashObj in. When that tween ends, onFinishedShow opens a tab, and the
 * tab's handler sets state, restyles the tab buttons through topBtnManage and starts a coroutine
 * that reuses or instantiates rows. topBtnManage, initTxtLanuage and refreshPlayerInfoChanged all
 * read state to pick the active tab and the list to rebuild. hide tweens the panel out and
 * destroys the view.
 */
using UnityEngine;
using System.Collections;

public class ShopView : MonoBehaviour {

	public GameObject _flashObj;

	public UILabel _coinTxt;
	public UILabel _diamondTxt;

	public UIImageButton _bankBtn;
	public UIImageButton _fashionsBtn;
	public UIImageButton _upgradesBtn;

	public UISprite _bankBtnTxt;
	public UISprite _fashionsBtnTxt;
	public UISprite _upgradesBtnTxt;

	public UIGrid _bankShopGrid;
	public GameObject _bankShopContainPanel;
	public UIDraggablePanel _bankShopDrag;

	public UIGrid _upgradesShopGrid;
	public GameObject _upgradesShopContainPanel;



	/// <summary>
	/// Row views in shop order, so index i is re-initialised with shop entry i on a later rebuild;
	/// set to null when the shop returns no entries.
	/// </summary>
	ArrayList bankShopItemList;
	ArrayList upgradesShopItemList;

	GameStartMenuControl Smc;


	/// <summary>
	/// Captured in Awake; topBtnManage puts the active tab's panel back here and parks the others
	/// 2000 units to the left of it.
	/// </summary>
	Vector3 startPosBank;
	Vector3 startPosUpgrades;
	
	/// <summary>
	/// 0 is bank, 1 is fashions and 2 is upgrades, as topBtnManage branches; starting at 2 makes
	/// the first initTxtLanuage call in Awake mark the upgrades label as active.
	/// </summary>
	private int state = 2;
	
	/// <summary>
	/// Set by show and read once in onFinishedShow: 2 opens the bank scrolled by 700 units, 3 opens
	/// the bank, any other value opens upgrades.
	/// </summary>
	private int curPayMode = 0;
	
	public delegate void CallBack(int curPayResult);

	void Awake()
	{
		initTxtLanuage();
		_coinTxt.text = GlobalManager.instance.playerInfoController.GetCoin().ToString(); 
		_diamondTxt.text = GlobalManager.instance.playerInfoController.GetDiamond().ToString();
		startPosBank = _bankShopContainPanel.transform.localPosition;
		startPosUpgrades = _upgradesShopContainPanel.transform.localPosition;
	}
	
	void Start () {
		// Both handlers are removed in OnDestroy, so the destroyed view is not called by later
		// player-info or language events.
		GlobalManager.instance.globalEventController.PlayerInfoChangeEvent += refreshPlayerInfoChanged;
		GlobalManager.instance.globalEventController.LanguageChangeEvent += LanguageChangeEvent;

		StopCoroutine("creatBankShopList");		//close it, not start it every time it enter the shop
		StopCoroutine("creatUpgradesShopList");
		EKASetInOtherScripts();
	}
	
	void Update () {
	
	}

	void OnDestroy()
	{
		GlobalManager.instance.globalEventController.PlayerInfoChangeEvent -= refreshPlayerInfoChanged;
		GlobalManager.instance.globalEventController.LanguageChangeEvent -= LanguageChangeEvent;
	}
	
	public void show(int payMode)
	{
		curPayMode = payMode;
		TweenPosition.Begin(_flashObj,1f,new Vector3(1000,0,0)).onFinished += onFinishedShow;
	}
	
	public void hide()
	{
		TweenPosition.Begin(_flashObj,1f,new Vector3(-1000,0,0)).onFinished += onFinishedHide;
	}
	
	private void onFinishedShow(UITweener tween)
	{
		// TweenPosition.Begin on the same object reuses its tween, so without this removal the
		// show handler would also run when the hide tween finishes.
		tween.onFinished -=onFinishedShow;
		//this means the game is over, show up a diamond or coin lack image on the shop.
		if(curPayMode == 2)
		{
			onBankBtn();
			_bankShopDrag.MoveRelative(new Vector3(0,700,0));
		}
		else if(curPayMode == 3)
		{
			onBankBtn();
		}
		else
		{
			onUpgradesBtn();
		}
		//去商店买东西时清零，建议三次后，不再建议
		UIAndDateBinding.shopBuyEvent_firstBoold();
	}
	
	private void onFinishedHide(UITweener tween)
	{
		tween.onFinished -=onFinishedHide;
		// Destroys the whole shop view, then lets Unity release assets its rows no longer
		// reference.
		NGUITools.Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	private void onBankBtn()
	{
		state = 0;
		topBtnManage();
		StartCoroutine(creatBankShopList());
	}
	
	private void onFashionBtn()
	{
		EscapeKeyInfo.SetEKeyActivity(null);
		//why putting it in awake of the StartMenuControl didn't work, because awake is only work when the scene is loaded.
		//so the message may not send to other scene. so use SendMessage directly will not work, must first find th gameobject than take the componet than make result.
		if(Smc == null)
			Smc = Camera.main.GetComponent<GameStartMenuControl>();
		Smc.showClothRoom();
	}
	
	private void onUpgradesBtn()
	{
		state = 2;
		topBtnManage();
		StartCoroutine(creatUpgradesShopList());
	}
	
	/// <summary>
	/// Refreshes the tab labels first, then gives the active tab UnClick and depths 5 and 6 so it
	/// draws above the others, and slides every inactive list panel 2000 units left of its start
	/// position.
	/// </summary>
	private void topBtnManage()
	{
		initTxtLanuage();
		//bank normal
		if(state == 0)
		{
			_bankBtn.UnClick = true;
			_fashionsBtn.UnClick = false;
			_upgradesBtn.UnClick = false;
			
			_bankBtn.target.depth = 5;
			_bankBtnTxt.depth = 6;
			_fashionsBtn.target.depth = 3;
			_fashionsBtnTxt.depth = 4;
			_upgradesBtn.target.depth =1;
			_upgradesBtnTxt.depth = 2;
			
			_bankShopContainPanel.transform.localPosition = startPosBank;
			_upgradesShopContainPanel.transform.localPosition = startPosUpgrades - new Vector3(2000,0,0);
		}
		//fashion normal
		else if(state == 1)
		{
			_bankBtn.UnClick = false;
			_fashionsBtn.UnClick = true;
			_upgradesBtn.UnClick = false;
			
			_bankBtn.target.depth = 3;
			_bankBtnTxt.depth = 4;
			_fashionsBtn.target.depth = 5;
			_fashionsBtnTxt.depth = 6;
			_upgradesBtn.target.depth =1;
			_upgradesBtnTxt.depth = 2;

			_bankShopContainPanel.transform.localPosition = startPosBank - new Vector3(2000,0,0);
			_upgradesShopContainPanel.transform.localPosition = startPosUpgrades - new Vector3(2000,0,0);
		}
		//upgrades normal
		else if(state == 2)
		{
			_bankBtn.UnClick = false;
			_fashionsBtn.UnClick = false;
			_upgradesBtn.UnClick = true;
			
			_bankBtn.target.depth = 1;
			_bankBtnTxt.depth = 2;
			_fashionsBtn.target.depth = 3;
			_upgradesBtn.target.depth =5;
			_upgradesBtnTxt.depth = 6;

			_bankShopContainPanel.transform.localPosition = startPosBank - new Vector3(2000,0,0);
			_upgradesShopContainPanel.transform.localPosition = startPosUpgrades;
		}
	}
	
		
	private IEnumerator creatBankShopList()
	{
		//1：upgrades 2：bank 3：stop 4：cloth
		ArrayList shopInfo = GlobalManager.instance.shopController.GetShopModeByShowType(2);

		// Keeps rows in step with the shop entries. With 3 existing rows and 5 entries, rows 0 to
		// 2 are re-initialised in place, and rows 3 and 4 are loaded under the grid at y of minus
		// cellHeight times the index. An empty result destroys every row instead.
		int len = shopInfo.Count;
		//security protection
		if(len <= 0)
		{
			if(bankShopItemList != null)
			{
				foreach(BankShopItemView objItem in bankShopItemList)
				{
					NGUITools.Destroy(objItem.gameObject);
				}
			}
			bankShopItemList = null;
		}
		else
		{
			if(bankShopItemList == null){bankShopItemList = new ArrayList();}
			//objItem list
			for(int i = 0,count = bankShopItemList.Count;i < len;i++)
			{
				if(shopInfo[i] != null)
				{
					ShopMode shopMode = shopInfo[i] as ShopMode;

					if(i >= count)
					{
						GameObject obj = AlnotixTools.loadPrefab("alnotix/Prefab_BankShop_Item",_bankShopGrid.gameObject,new Vector3(0,-_bankShopGrid.cellHeight * i,0));
						BankShopItemView item = obj.GetComponent<BankShopItemView>();
						item.init(shopMode,i);
						bankShopItemList.Add(item);
						// New rows are spread out one per frame; re-initialising an existing row
						// does not yield.
						yield return 0;
					}
					else if(bankShopItemList[i] != null)
					{
						((BankShopItemView)bankShopItemList[i]).init(shopMode,i);
					}
					else
					{
						GameObject obj = AlnotixTools.loadPrefab("alnotix/Prefab_BankShop_Item",_bankShopGrid.gameObject,new Vector3(0,-_bankShopGrid.cellHeight * i,0));
						BankShopItemView item = obj.GetComponent<BankShopItemView>();
						item.init(shopMode,i);
						bankShopItemList[i] = item;
						yield return 0;
					}
				}
			}
			yield return 0;
		}
	}
	
	private IEnumerator creatUpgradesShopList()
	{
		//1：upgrades 2：bank 3：stop 4：cloth
		ArrayList shopInfo = GlobalManager.instance.shopController.GetShopModeByShowType(1);
		
		// Works like creatBankShopList on the upgrades entries, and also hands each row
		// PayCallBack so it reports its purchase result here.
		int len = shopInfo.Count;
		//security protection
		if(len <= 0)
		{
			if(upgradesShopItemList != null)
			{
				foreach(UpgradesShopItemView objItem in upgradesShopItemList)
				{
					NGUITools.Destroy(objItem.gameObject);
				}
			}
			upgradesShopItemList = null;
		}
		else
		{
			if(upgradesShopItemList == null){upgradesShopItemList = new ArrayList();}
			//objItem list
			for(int i = 0,count = upgradesShopItemList.Count;i < len;i++)
			{
				if(shopInfo[i] != null)
				{
					ShopMode shopMode = shopInfo[i] as ShopMode;

					if(i >= count)
					{
						GameObject obj = AlnotixTools.loadPrefab("alnotix/Prefab_UpgradesShop_Item",_upgradesShopGrid.gameObject,new Vector3(0,-_upgradesShopGrid.cellHeight * i,0));
						UpgradesShopItemView item = obj.GetComponent<UpgradesShopItemView>();
						item.init(shopMode,i,PayCallBack);
						upgradesShopItemList.Add(item);
						yield return 0;
					}
					else if(upgradesShopItemList[i] != null)
					{
						((UpgradesShopItemView)upgradesShopItemList[i]).init(shopMode,i,PayCallBack);
					}
					else
					{
						GameObject obj = AlnotixTools.loadPrefab("alnotix/Prefab_UpgradesShop_Item",_upgradesShopGrid.gameObject,new Vector3(0,-_upgradesShopGrid.cellHeight * i,0));
						UpgradesShopItemView item = obj.GetComponent<UpgradesShopItemView>();
						item.init(shopMode,i,PayCallBack);
						upgradesShopItemList[i] = item;
						yield return 0;
					}
				}
			}
			yield return 0;
		}
	}

	private void PayCallBack(int curPayResult)
	{
		// Any nonzero result opens a two-button dialog with language text 70 under the parent, at
		// z minus 100; its action switches to the bank tab through onBankBtn.
		if(curPayResult != 0)		//no result
		{
			GlobalManager.instance.dialogController.showTwoButtonDialog(GlobalManager.instance.languageController.GetLanguageByID(70),transform.parent.gameObject,new Vector3(0,0,-100),onBankBtn);
		}
	}

	public void refreshPlayerInfoChanged()
	{
		//init the bank item content nums while the coin changed
		if(state == 0)	{StartCoroutine(creatBankShopList());}
		
		//init the upgrades item content nums while the coin changed
		if(state == 2)	{StartCoroutine(creatUpgradesShopList());}
		
		_coinTxt.text = GlobalManager.instance.playerInfoController.GetCoin().ToString();
		_diamondTxt.text = GlobalManager.instance.playerInfoController.GetDiamond().ToString();

	}

	public void LanguageChangeEvent()
	{
		// Rebuilds the visible list and labels first, then reloads the tab label sprites for the
		// new language.
		refreshPlayerInfoChanged();
		initTxtLanuage();
	}
	
	private void initTxtLanuage()
	{
		// English picks names ending in "_e", any other language names ending in "_s", and
		// inactive tabs get the "~" form. In state 2 with English this gives "bank~_e",
		// "fashions~_e" and "upgrades_e".
		if(GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName == GlobalConfig.ENGLISH)
		{
			//bank
			_bankBtnTxt.spriteName = state == 0?"bank_e":"bank~_e";
			//fashions
			_fashionsBtnTxt.spriteName = state == 1?"fashions_e":"fashions~_e";
			//upgrads
			_upgradesBtnTxt.spriteName = state == 2?"upgrades_e":"upgrades~_e";
		}
		else
		{
			//bank
			_bankBtnTxt.spriteName = state == 0?"bank_s":"bank~_s";
			//fashions
			_fashionsBtnTxt.spriteName = state == 1?"fashions_s":"fashions~_s";
			//upgrads
			_upgradesBtnTxt.spriteName = state == 2?"upgrades_s":"upgrades~_s";
		}
		initUISpriteScale(_bankBtnTxt);
		initUISpriteScale(_fashionsBtnTxt);
		initUISpriteScale(_upgradesBtnTxt);
	}

	private void initUISpriteScale(UISprite sp)
	{
		// Scales the sprite to its atlas inner size, so a label whose sprite changed keeps that
		// sprite's own pixel size.
		sp.transform.localScale = new Vector3(sp.GetAtlasSprite().inner.width,sp.GetAtlasSprite().inner.height,1);
	}

	/// <summary>
	/// Gets the sprite name for the shop type.
	/// </summary>
	/// <param name='shopType'>
	/// Shop type.
	/// </param>
	public static string shopTypeSpName(int shopType)
	{
		// 1 maps to the coin sprite, 2 to the diamond sprite, and any other type to an empty name.
		string _back = string.Empty;
		if(shopType == 1)			//upgrades
		{
			_back = "coinSignSmall";
		}
		else if(shopType == 2)		//bank
		{
			_back = "diamondSignSmall";
		}
		return _back;
	}

	public static string payModeSpName(int payMode)
	{
		// Mode 3 and unknown modes both give an empty name, and UpgradesShopItemView hides its pay
		// icon when the name is empty.
		string _back = string.Empty;
		if(payMode == 1)		//coin
		{
			_back = "coinSignSmall";
		}
		else if(payMode == 2)	//diamond
		{
			_back = "diamondSignSmall";
		}
		else if(payMode == 3)	//money
		{
			_back = string.Empty;
		}
		return _back;
	}


	void EKASetInOtherScripts()
	{
		// Looks the start menu panel up by its exact name, spaces included, and asks it to set its
		// back-key handling. If the panel or its GameStarMenuUI is missing, the escape key
		// activity is cleared and an error is logged.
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
}
