/*
 * Fills one bank-shop row from a ShopMode and, when onBuy runs, asks the shop controller to buy
 * that same ShopMode, so init must run before onBuy.
 */
using UnityEngine;

public class BankShopItemView : MonoBehaviour {

	public UISprite _iconSp;
    public UISprite _shopType;
	public UILabel _decTxt;
	public UILabel _shopNumTxt;
	public UILabel _btnTxt;
	public UILabel _moreTxt;
    public GameObject _moreObj;

	ShopMode shopMode;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init(ShopMode shopMode, float time) {
		this.shopMode = shopMode;
		_iconSp.spriteName = shopMode.icon;
		// Sizes the icon to its atlas entry's inner rectangle, so a 64x48 entry gives scale (64,
		// 48, 1).
		_iconSp.transform.localScale = new Vector3(_iconSp.GetAtlasSprite().inner.width, _iconSp.GetAtlasSprite().inner.height, 1.0f);

        var shopType = ShopView.shopTypeSpName(shopMode.type);
        NGUITools.SetActive(_shopType.gameObject, !string.IsNullOrEmpty(shopType));
        if(!string.IsNullOrEmpty(shopType)) {
            _shopType.spriteName = shopType;
        }
		_decTxt.text = shopMode.describe;
		_shopNumTxt.text = shopMode.count.ToString();
		_btnTxt.text = shopMode.money.ToString();
		_moreTxt.text = shopMode.more;
        // Hides the bonus block only when the text is exactly "0%"; any other string, including an
        // empty one, shows it.
        NGUITools.SetActive(_moreObj, shopMode.more != "0%");
	}

	public void onBuy() {
		GlobalManager.instance.shopController.buyShop(shopMode);
	}
}
