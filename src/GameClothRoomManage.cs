/*
 * Drives the wardrobe screen. Awake copies two fixed catalogs onto the head and body tiles,
 * highlights tiles found in the player's suit and opens the head tab. Tapping a tile previews that
 * part on the "Bodhi" model, records the tile as curItem and its suit as curTempItemName, and sets
 * the bottom buttons from its status. Buy spends diamonds and equip spends nothing; both commit
 * the preview to curHead or curBody. Back reapplies only the committed parts to the model, then
 * calls backEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameClothRoomManage : MonoBehaviour {
	
	/// <summary>
	/// The tiles are filled by catalog index, so each array needs at least as many tiles as its
	/// catalog: 13 heads and 9 bodies.
	/// </summary>
	public GameClothRoomItem[] gcr_head_items;
	public GameClothRoomItem[] gcr_body_items;
	
	/// <summary>
	/// curHead and curBody hold the committed suit names that btnBack applies. curTempItemName
	/// holds the first '_' segment of the last previewed tile, for example "Cowboy" from
	/// "Cowboy_Head".
	/// </summary>
	public string curHead;
	public string curBody;
	public string curTempItemName;
	
	public UILabel lb_coin;
	public UILabel lb_diamond;
	
	/// <summary>
	/// Holds the last tapped tile. It stays null until the first tap.
	/// </summary>
	private GameClothRoomItem curItem;
	
	/// <summary>
	/// After manageBottomBtn, exactly one of these three buttons is active.
	/// </summary>
	public GameObject go_btn_buy;
	public GameObject go_btn_owed;
	public GameObject go_btn_equi;

	private List<GameClothRoomItem> headItems;
	private List<GameClothRoomItem> bodyItems;

	public GameObject PanelHead;
	public GameObject PanelBody;

	public UISprite btn_sp_head;
	public UISprite btn_sp_body;

	public DressingRoomAction ra;
	/// <summary>
	/// Either "head" or "body": the tab shown. A purchase or equip updates curHead or curBody by the
	/// part of the item under preview, which may belong to the other tab.
	/// </summary>
	private string curStatu = "head";
	// Use this for initialization
	void Awake () {
		curStatu = "head";
		
		// Awake does not copy the player's suit into these fields. So btnBack applies "normal" to
		// any part that was not bought or equipped during this visit.
		curHead = "normal";
		curBody = "normal";
		curTempItemName = "normal";
		initHeadView();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void show(){
		// Refreshes both currency labels from the global totals.
		lb_coin.text = GlobelMember.ReallCoin.ToString();
		lb_diamond.text = GlobelMember.RealDiamond.ToString();
	}

	private void initHeadView(){
		// The catalog entries only carry data. Their fields are copied onto the scene tile at the
		// same index, which is then given this manager and redrawn.
		headItems = getTestForHead();
		for(int i = 0; i < headItems.Count; i++){
			gcr_head_items[i].spName = headItems[i].spName;
			gcr_head_items[i].altasName = headItems[i].altasName;
			gcr_head_items[i].price = headItems[i].price;
			gcr_head_items[i].statu = headItems[i].statu;
			
			gcr_head_items[i].roomManage = this;
			gcr_head_items[i].changeView();

			// The match ignores case. For example, a suit entry "normal_head" would highlight the
			// tile whose spName is "Normal_Head".
			foreach(string b in GlobelMember.player.suit){
				if(b.ToLower() == gcr_head_items[i].spName.ToLower()){
                        gcr_head_items[i].showSelectedView(true);
                }
			}

		}

		bodyItems = getTestForBody();
		for(int j = 0; j < bodyItems.Count; j++){
			gcr_body_items[j].spName = bodyItems[j].spName;
			gcr_body_items[j].altasName = bodyItems[j].altasName;
			gcr_body_items[j].price = bodyItems[j].price;
			gcr_body_items[j].statu = bodyItems[j].statu;
			
			gcr_body_items[j].roomManage = this;
			gcr_body_items[j].changeView();

			foreach(string b in GlobelMember.player.suit){
                if(b.ToLower() == gcr_body_items[j].spName.ToLower()){
                        gcr_body_items[j].showSelectedView(true);
                }
            }
		}

		showHeadPanel(true);
		// No tile is current yet, so the bottom buttons start in the equipped state.
		manageBottomBtn(GameClothRoomItemStatu.equipped);
	}
	
	/// <summary>
	/// Builds the 13 head entries. Only Normal_Head starts equipped. Prices rise by 20 from 40, and
	/// the last two are both 260.
	/// </summary>
	private List<GameClothRoomItem> getTestForHead(){
		List<GameClothRoomItem> h_item = new List<GameClothRoomItem>();
		GameClothRoomItem item = new GameClothRoomItem();
		item.price = 40;
		item.statu = GameClothRoomItemStatu.equipped;
		item.altasName = "10";
		item.spName = "Normal_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 60;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "11";
		item.spName = "Cowboy_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 80;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "5";
		item.spName = "Indian_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 100;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "4";
		item.spName = "Luckycat_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 120;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "1";
		item.spName = "Aircraft_head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 140;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "2";
		item.spName = "Peaked_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 160;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "7";
		item.spName = "Pirate_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 180;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "3";
		item.spName = "Samurai_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 200;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "6";
		item.spName = "Soldier_Head";
		h_item.Add(item);
		
		item = new GameClothRoomItem();
		item.price = 220;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "9";
		item.spName = "Space_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 240;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "12";
		item.spName = "Tiger_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 260;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "8";
		item.spName = "Uniform_Head";
		h_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 260;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "Samta_Head";
		item.spName = "Samta_Head";
		h_item.Add(item);
		
		return h_item;
	}

	/// <summary>
	/// Builds the 9 body entries. Only Normal_Body starts equipped. Prices rise by 20 from 40, and
	/// the last two are both 180.
	/// </summary>
	private List<GameClothRoomItem> getTestForBody(){
		List<GameClothRoomItem> b_item = new List<GameClothRoomItem>();
		GameClothRoomItem item = new GameClothRoomItem();
		item.price = 40;
		item.statu = GameClothRoomItemStatu.equipped;
		item.altasName = "13";
		item.spName = "Normal_Body";
		b_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 60;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "20";
		item.spName = "Pirate_Body";
		b_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 80;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "15";
		item.spName = "Samurai_Body";
		b_item.Add(item);
		
		item = new GameClothRoomItem();
		item.price = 100;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "18";
		item.spName = "Soldier_Body";
		b_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 120;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "19";
		item.spName = "Space_Body";
		b_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 140;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "16";
		item.spName = "Superman_Body";
		b_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 160;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "14";
		item.spName = "Tiger_Body";
		b_item.Add(item);

		item = new GameClothRoomItem();
		item.price = 180;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "17";
		item.spName = "Uniform_Body";
		b_item.Add(item);
		
		item = new GameClothRoomItem();
		item.price = 180;
		item.statu = GameClothRoomItemStatu.notBuy;
		item.altasName = "Samta_Body";
		item.spName = "Samta_Body";
		b_item.Add(item);
		
		return b_item;
	}
	
	/*********************************************GUI*******************************************/	
	private void showHeadPanel(bool isHead){
		// Only one panel is active at a time, and the active tab's button gets its "_select"
		// sprite.
		if(isHead == true){
			PanelHead.SetActive(true);
			PanelBody.SetActive(false);
			btn_sp_head.spriteName = "btn_Head_select";
			btn_sp_body.spriteName = "btn_Body";
		}else{
			PanelHead.SetActive(false);
			PanelBody.SetActive(true);
			btn_sp_head.spriteName = "btn_Head";
			btn_sp_body.spriteName = "btn_Body_select";
		}
	}
	
	private void btnHead(){
		showHeadPanel(true);
		curStatu = "head";
	}
	
	private void btnBody(){
		showHeadPanel(false);
		curStatu = "body";
	}
	
	private void btnStop(){
		ra.BodhiDanceAction();
	}
	
	/// <summary>
	/// Reapplying curHead and curBody undoes any preview that was never bought or equipped. Both
	/// Find calls need objects named "Bodhi" and "Camera" in the scene.
	/// </summary>
	private void btnBack(){
		GameObject bodhiModle = GameObject.Find("Bodhi");
		SkinMeshSystem sms = bodhiModle.GetComponent<SkinMeshSystem>();
		sms.ChangeSuitPart(curHead,"head");
		sms.ChangeSuitPart(curBody,"body");
		GameStartMenuControl gmc = GameObject.Find("Camera").
		GetComponent<GameStartMenuControl>();
		gmc.backEvent();
	}
	
	private void btnCenterEqui(){
		// Before any tap, curTempItemName is still "normal", so equip commits "normal" to the
		// head. Otherwise the part is the second '_' segment of spName, so "Tiger_Body" commits to
		// curBody. This needs an '_' in spName.
		if(curItem == null || curItem.spName.Split('_')[1].ToLower() == "head"){
			curHead = curTempItemName;
		}else
		{
			curBody = curTempItemName;
		}
		
		// Equip changes only the buttons; the tile's status is left as it was.
		go_btn_buy.SetActive(false);
		go_btn_equi.SetActive(true);
		go_btn_owed.SetActive(false);

	}
	
	private void btnCenterBuyEvent(){
		// curItem is set by this point, because the buy button appears only after a tile tap. A
		// balance equal to the price is enough: a price of 60 against a balance of 60 leaves 0.
		// With too few diamonds the method returns with no change.
		if(curItem.price > (GlobelMember.RealDiamond)){
			return;
		}
		
		GlobelMember.RealDiamond -= curItem.price;
		lb_diamond.text = GlobelMember.RealDiamond.ToString();
		
		// The part is taken from the item, not from the open tab, so the commit follows the
		// previewed item.
		if(curItem.spName.Split('_')[1].ToLower() == "head"){
			curHead = curTempItemName;
		}else
		{
			curBody = curTempItemName;
		}
		
		// 如果买了之后改为装备
		curItem.statu = GameClothRoomItemStatu.equipped;
		// Redraws the tile so its badge changes from lock to "buyed".
		curItem.changeView();

		go_btn_buy.SetActive(false);
		go_btn_equi.SetActive(true);
		go_btn_owed.SetActive(false);
	}
	
	/// <summary>
	/// obj is the tapped content sprite, whose name changeView set to spName. "Cowboy_Head"
	/// therefore previews suit "Cowboy" on part "Head". The parent of obj must carry a
	/// GameClothRoomItem.
	/// </summary>
	private void btnHeadClick(GameObject obj){
		GameObject goModle = GameObject.Find("Bodhi");
		
		string suitName = obj.name.Split('_')[0];
		SkinMeshSystem sms = goModle.GetComponent<SkinMeshSystem>();
		sms.ChangeSuitPart(suitName,obj.name.Split('_')[1]);

		curItem = obj.transform.parent.gameObject.GetComponent<GameClothRoomItem>();
		curTempItemName = suitName;
		manageBottomBtn(curItem.statu);
		
		// Only tiles on the tapped item's tab are un-highlighted; highlights on the other tab stay
		// as they are.
		if(obj.name.Split('_')[1].ToLower() == "head"){
			foreach(GameClothRoomItem item in gcr_head_items){
				item.showSelectedView(false);
			}
			curItem.showSelectedView(true);
		}else if(obj.name.Split('_')[1].ToLower() == "body"){
			foreach(GameClothRoomItem item in gcr_body_items){
				item.showSelectedView(false);
			}
			curItem.showSelectedView(true);
		}
	}
	
	/// <summary>
	/// notBuy shows buy, alreadyBuy shows the owned button, and equipped shows equip.
	/// </summary>
	private void manageBottomBtn(GameClothRoomItemStatu statu){
		switch (statu){
			case GameClothRoomItemStatu.notBuy:
				go_btn_buy.SetActive(true);
				go_btn_equi.SetActive(false);
				go_btn_owed.SetActive(false);
				break;
			case GameClothRoomItemStatu.alreadyBuy:
				go_btn_buy.SetActive(false);
				go_btn_equi.SetActive(false);
				go_btn_owed.SetActive(true);
				break;
			case GameClothRoomItemStatu.equipped:
				go_btn_buy.SetActive(false);
				go_btn_equi.SetActive(true);
				go_btn_owed.SetActive(false);
				break;
		}
	}
}
