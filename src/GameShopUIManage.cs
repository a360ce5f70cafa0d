/*
 * Controls the shop screen: a slide-in panel with an upgrades tab and a bank tab, plus a coin and
 * diamond header. Awake fixes the show and hide positions, lays out the tabs and fills each
 * upgrade row from a built-in price table. Buying an upgrade spends GlobelMember.ReallCoin. Bank
 * rows start a store purchase, and afterIAPEvent credits coins or diamonds when the store reports
 * success for a matching iap_id. refreshShopView can refill the rows from the shop controller's
 * lists instead, and changeContentPanel reads lastBtnState to place the two content panels 1000
 * units apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameShopUIManage : MonoBehaviour {

	/// <summary>
	/// Overwritten in Awake: the panel is shown at the origin and hidden 1000 units to the left.
	/// </summary>
	public Vector3 hidePos;
	public Vector3 showPos;

	public GameObject offset;

	public GameObject go_upgrades;
	public GameObject go_bank;
	public GameObject go_coinPanel;

	public UILabel lb_coin;
	public UILabel lb_diamond;

	public GameShopUIItem[] shopItems;
	public GameShopUIItem_bank[] shopItems_bank;
	/// <summary>
	/// Template rows from getShopItem, which init copies into shopItems.
	/// </summary>
	List<GameShopUIItem> tempShopItems;

	 /// <summary>
	 /// The bank panel's editor position, captured in init; whichever tab is active is moved to
	 /// this slot.
	 /// </summary>
	 Vector3 startPos;

	public MenuControl mc;

	public GameStartMenuControl smc;
	// Use this for initialization

	public GameObject go_shopItemBaba;

	public List<GameObject> go_top_btns;
	public List<GameObject> go_top_sp;
	/// <summary>
	/// 0 means upgrades, 1 means bank and 2 means fashions; only 0 and 1 move the content panels.
	/// </summary>
	int lastBtnState=0;
	void Awake(){
		showPos = Vector3.zero;
		hidePos = new Vector3(-1000,0,0);


		// Runs from Awake, so the rows are filled before any Start method runs.
		init();

	}

	void Start () {
		GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent += this.afterIAPEvent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy(){
		GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent -= this.afterIAPEvent;
	}

	public void init(){

		// Must come before changeTopBtn, which places the panels relative to startPos.
		startPos = go_bank.transform.localPosition ;
		changeTopBtn(0);
		hide ();


		tempShopItems = getShopItem();
		// Indexed by shopItems, so the template list (four entries) needs at least as many entries
		// as shopItems has rows.
		for(int i=0;i<shopItems.Length;i++){
			shopItems[i].curLv = tempShopItems[i].curLv;
			shopItems[i].Prices = tempShopItems[i].Prices;
			// Derived after Prices is assigned: at level 0 it is the first price, for example
			// 1000.
			shopItems[i].coin = shopItems[i].getNextPrice();
			shopItems[i].sp_NameText = tempShopItems[i].sp_NameText;
			shopItems[i].desString = tempShopItems[i].desString;
			shopItems[i].SynView();
		}
	}




	void refreshShopView()
	{
		ArrayList shopBuyList = GlobalManager.instance.shopController.GetShopModeAllList();
		// Rows are matched by index, so shopItems_bank needs at least as many rows as the
		// controller list has entries.
		for(int i=0;i<shopBuyList.Count;i++)
		{
			ShopMode shopMode = shopBuyList[i] as ShopMode;
			
			shopItems_bank[i].sellCoin = shopMode.coin;
			// The extra amounts are set equal to the base amounts, so SynView shows the free badge
			// on any row with a positive coin or diamond amount.
			shopItems_bank[i].sellCoin_ex = shopMode.coin;
			shopItems_bank[i].sellDiamond = shopMode.diamond;
			shopItems_bank[i].sellDiamond_ex = shopMode.diamond;
			shopItems_bank[i].item_des = shopMode.describe;
			shopItems_bank[i].iap_id = shopMode.iap_id;
			
			
			shopItems_bank[i].SynView();
		}
		
		
		// Prices are not set here, so getNextPrice keeps using the lists that init copied in.
		ArrayList shopUpList = GlobalManager.instance.shopController.GetShopModeByUpgradeType(1);
		for(int i=0;i<shopUpList.Count;i++)
		{
			ShopMode shopMode = shopUpList[i] as ShopMode;
			
			shopItems[i].curLv = shopMode.currLevel;
			shopItems[i].coin = shopMode.coin;
			shopItems[i].sp_NameText = shopMode.name;
			shopItems[i].desString = shopMode.describe;
			
			
			shopItems[i].SynView();
		}
		
	}
	
	void initShopItem(){
		// Adds seven copies of the prefab under go_shopItemBaba, then lets the UIGrid lay them
		// out.
		for(int i=0;i<7;i++){
			GameObject itemPrefab = (GameObject)Resources.Load("2dUI/Prefab/Prefab_GameShop_Item");
			NGUITools.AddChild(go_shopItemBaba,itemPrefab);
		}
		
		UIGrid ug = go_shopItemBaba.GetComponent<UIGrid>();
		ug.Reposition();
	}

	/// <summary>
	/// Only the first row with a matching id is credited, and coins take priority over diamonds.
	/// The extra amounts are not added, and an unknown id changes nothing. Example: a row with
	/// sellCoin 15000 adds 15000 to ReallCoin.
	/// </summary>
	public void afterIAPEvent(string iap_id){

		foreach(GameShopUIItem_bank item  in shopItems_bank){
			if(item.iap_id == iap_id){
				if(item.sellCoin>0){
					GlobelMember.ReallCoin += item.sellCoin;
					updateCoinPanel();
				}else if(item.sellDiamond>0){
					GlobelMember.RealDiamond += item.sellDiamond;
					updateCoinPanel();	
				}
				break;
			}
		}

	}

	void changeTopBtn(int index){


		// The selected tab shows its sprite in place of its button; go_top_sp must be at least as
		// long as go_top_btns.
		for(int i=0;i<go_top_btns.Count;i++){
			if(i == index){
				go_top_btns[i].SetActive(false);
				go_top_sp[i].SetActive(true);
			}else{
				go_top_btns[i].SetActive(true);
				go_top_sp[i].SetActive(false);
			}
		}
		// Reads lastBtnState, which btn_upgrade and btn_bank update only after this call returns;
		// they then call changeContentPanel again with the new state.
		changeContentPanel();
	}
	void changeContentPanel(){
        if (lastBtnState == 0)
        {
            go_upgrades.transform.localPosition = startPos;
            // The inactive tab is parked 1000 units left of the slot; for example, a startPos of
            // (0, 50, 0) puts it at (−1000, 50, 0).
            go_bank.transform.localPosition = startPos - new Vector3(1000, 0, 0);
        }
        else if (lastBtnState == 1)
        {
            go_upgrades.transform.localPosition = startPos - new Vector3(1000, 0, 0);
            go_bank.transform.localPosition = startPos;
        }



	}
	void btn_upgrade(){

        changeTopBtn(0);

        lastBtnState = 0;
		changeContentPanel();

	}

	void btn_bank(){
        changeTopBtn(1);

        lastBtnState = 1;
		changeContentPanel();

	}

	void btn_fashions(){
		// Opens the cloth room and records state 2, leaving the tab buttons and content panels as
		// they were.
		smc.showClothRoom();

        lastBtnState = 2;
	}

	public void show(){
		offset.SetActive (true);
		TweenPosition.Begin (offset, 1.0f, showPos);
		go_coinPanel.SetActive(true);
		updateCoinPanel ();
	}
	
	public void hide(){
		// The position is snapped to hidePos and the object deactivated right after the tween
		// starts, so the panel disappears without a visible slide.
		TweenPosition.Begin (offset, 1.0f, hidePos);
		offset.transform.localPosition = hidePos;
		offset.gameObject.SetActive (false);
		go_coinPanel.SetActive(false);
	}
	
	void btnBuyEvent(GameObject obj){
		// The clicked button's parent must carry the row component.
		GameShopUIItem script = obj.transform.parent.transform.gameObject.GetComponent<GameShopUIItem>();

		if(script.isFulllv())return;



		// An exact balance is enough: with 2500 coins and a price of 2500, the purchase goes
		// through and leaves 0.
		if( script.getNextPrice() > GlobelMember.ReallCoin)
		{
			return;
		}


		// Coins are deducted before LVup, because LVup advances the level and changes what
		// getNextPrice returns.
		GlobelMember.ReallCoin -= script.getNextPrice();
		script.LVup();

		updateCoinPanel();
	}



	void btnBuyEvent_bank(GameObject obj) {
		GameShopUIItem_bank item = obj.transform.parent.transform.gameObject.GetComponent<GameShopUIItem_bank>();
		UIAndDateBinding.IAP_shopBuyEvent_item1(item.iap_id);
	}


	void updateCoinPanel(){
		lb_coin.text = GlobelMember.ReallCoin.ToString ();
		lb_diamond.text = GlobelMember.RealDiamond.ToString ();
	}

	List<GameShopUIItem_bank> getShopItem_bank(){
		List<GameShopUIItem_bank> temp = new List<GameShopUIItem_bank>();

		// Ten bank entries: five coin packs, then five diamond packs, with the extra amounts shown
		// as the free badge.
		GameShopUIItem_bank item = new GameShopUIItem_bank();
		item.sellCoin = 6000;
		item.sellCoin_ex=0;
		item.sellDiamond=0;
		item.sellDiamond_ex=0;
		item.RealMoney = 0.99f;
		item.iap_id = "com.bodhirun.coin1";
		item.item_des = "A Handful of Coins";
		temp.Add(item);

		item = new GameShopUIItem_bank();
		item.sellCoin = 15000;
		item.sellCoin_ex=3000;
		item.sellDiamond=0;
		item.sellDiamond_ex=0;
		item.RealMoney = 1.99f;
		item.iap_id = "com.bodhirun.coin2";
		item.item_des = "A Bag of Coins";
		temp.Add(item);

		item = new GameShopUIItem_bank();
		item.sellCoin = 40000;
		item.sellCoin_ex=10000;
		item.sellDiamond=0;
		item.sellDiamond_ex=0;
		item.RealMoney = 4.99f;
		item.iap_id = "com.bodhirun.coin3";
		item.item_des = "A Bucket of Coins";
		temp.Add(item);


		item = new GameShopUIItem_bank();
		item.sellCoin = 100000;
		item.sellCoin_ex=40000;
		item.sellDiamond=0;
		item.sellDiamond_ex=0;
		item.RealMoney = 9.99f;
		item.iap_id = "com.bodhirun.coin4";
		item.item_des = "A Chest of Coins";
		temp.Add(item);


		item = new GameShopUIItem_bank();
		item.sellCoin = 220000;
		item.sellCoin_ex=100000;
		item.sellDiamond=0;
		item.sellDiamond_ex=0;
		item.RealMoney = 19.99f;
		item.iap_id = "com.bodhirun.coin5";
		item.item_des = "A Tramcar of Coins";
		temp.Add(item);

		item = new GameShopUIItem_bank();
		item.sellCoin = 0;
		item.sellCoin_ex=0;
		item.sellDiamond=50;
		item.sellDiamond_ex=0;
		item.RealMoney = 0.99f;
		item.iap_id = "com.bodhirun.diamond1";
		item.item_des = "A Handful of Diamonds";
		temp.Add(item);
		//second diamond package
		item = new GameShopUIItem_bank();
		item.sellCoin = 0;
		item.sellCoin_ex=0;
		item.sellDiamond=110;
		item.sellDiamond_ex=10;
		item.RealMoney = 1.99f;
		item.iap_id = "com.bodhirun.diamond2";
		item.item_des = "A Bag of Diamonds";
		temp.Add(item);

		item = new GameShopUIItem_bank();
		item.sellCoin = 0;
		item.sellCoin_ex=0;
		item.sellDiamond=300;
		item.sellDiamond_ex=50;
		item.RealMoney = 4.99f;
		item.iap_id = "com.bodhirun.diamond3";
		item.item_des = "A Bucket of Diamonds";
		temp.Add(item);

		item = new GameShopUIItem_bank();
		item.sellCoin = 0;
		item.sellCoin_ex=0;
		item.sellDiamond=700;
		item.sellDiamond_ex=200;
		item.RealMoney = 9.99f;
		item.iap_id = "com.bodhirun.diamond4";
		item.item_des = "A Chest of Diamonds";
		temp.Add(item);


		item = new GameShopUIItem_bank();
		item.sellCoin = 0;
		item.sellCoin_ex=0;
		item.sellDiamond=1500;
		item.sellDiamond_ex=500;
		item.RealMoney = 19.99f;
		item.iap_id = "com.bodhirun.diamond5";
		item.item_des = "A Tramcar of Diamonds";
		temp.Add(item);


		return temp;
	} 
	List<GameShopUIItem> getShopItem(){
		List<GameShopUIItem> temp = new List<GameShopUIItem>();

		// Four upgrade templates, each starting at level 0 with five prices, matching the
		// five-step level bar.
		GameShopUIItem item = new GameShopUIItem();
		item.curLv = 0;
		item.sp_NameText = "shop_item_1";
		item.desString = "PICK UP MORE STARS";
		item.Prices = new List<int>();
		item.Prices.Add(1000);
		item.Prices.Add(2500);
		item.Prices.Add(7500);
		item.Prices.Add(15000);
		item.Prices.Add(25000);
		
		temp.Add(item);
		
		
		item = new GameShopUIItem();
		item.curLv = 0;
		item.sp_NameText = "shop_item_2";
		item.desString = "RUN FASTER FOR LONGER";
		item.Prices = new List<int>();
		item.Prices.Add(1000);
		item.Prices.Add(2500);
		item.Prices.Add(7500);
		item.Prices.Add(15000);
		item.Prices.Add(25000);
		
		temp.Add(item);
		
		item = new GameShopUIItem();
		item.curLv = 0;
		item.sp_NameText = "shop_item_3";
		item.desString = "PICK UP MORE STARS";
		item.Prices = new List<int>();
		item.Prices.Add(2000);
		item.Prices.Add(4000);
		item.Prices.Add(7500);
		item.Prices.Add(15000);
		item.Prices.Add(25000);
		
		temp.Add(item);
		
		
		item = new GameShopUIItem();
		item.curLv = 0;
		item.sp_NameText = "shop_item_4";
		item.desString = "EXTRA 20% STARS";
		item.Prices = new List<int>();
		item.Prices.Add(750);
		item.Prices.Add(2500);
		item.Prices.Add(7500);
		item.Prices.Add(15000);
		item.Prices.Add(25000);
		
		temp.Add(item);
		return temp;
	}
}
