/*
 * Shows one bank row: a coin or diamond amount, a "free" badge when that currency has an extra
 * amount, a description and a dollar price. btnBuy sends a store purchase request for the row's
 * iap_id through UIAndDateBinding.
 */
using UnityEngine;
public class GameShopUIItem_bank : MonoBehaviour {

	public int sellCoin;
	public int sellCoin_ex;
	public int sellDiamond;
	public int sellDiamond_ex;
	public string item_des;
	public float RealMoney;
	public string iap_id;
	
	public bankItem item;

	public UILabel lb_sellPrice;
	public UILabel lb_sellMoney;
	public UILabel lb_Des;

	public UISprite sp_icon;
	public UISprite sp_free;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void initView(){
		lb_sellPrice.text = sellCoin.ToString();
		lb_sellMoney.text = "$" + RealMoney.ToString ();
	}

	public void SynView(){
		
		// Coins take priority whenever sellCoin is positive; otherwise the row is shown as
		// diamonds, even when sellDiamond is zero.
		if(sellCoin>0){
			if(sellCoin_ex>0)sp_free.gameObject.SetActive(true);
			else sp_free.gameObject.SetActive(false);
			sp_icon.spriteName = "icon_coin";
			lb_sellPrice.text = sellCoin.ToString();
		}else{
			if(sellDiamond_ex>0)sp_free.gameObject.SetActive(true);
			else sp_free.gameObject.SetActive(false);
			sp_icon.spriteName ="icon_diamond";
			lb_sellPrice.text = sellDiamond.ToString();
		}
		lb_Des.text =item_des;

		// The description label is forced to the shared GlobalConfig font size on every sync.
		lb_Des.transform.localScale = GlobalConfig.SIZE_FONT_8;

		// RealMoney is printed after a "$" using default float formatting, which follows the
		// current culture.
		lb_sellMoney.text = "$" + RealMoney.ToString ();

	}

	void btnBuy(GameObject obj){
		
		UIAndDateBinding.IAP_shopBuyEvent_item1(iap_id);
	}
}
