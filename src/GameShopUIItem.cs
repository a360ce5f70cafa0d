/*
 * Shows one upgrade row in the shop. It holds a price list indexed by level, shows the next price
 * and a level bar, and hides its buy controls once every price has been paid.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameShopUIItem : MonoBehaviour {
    public UISprite sp_Name;
    public UILabel lb_star;
    public UILabel lb_des;
    public UISlider sl_lv;
    public string sp_NameText;
    public string desString;
    public List<int> Prices;
    public int coin;
    public int curLv;
   
    public GameObject go_star;
    public GameObject go_lvCoin;
    public GameObject go_buy;

    // Use this for initialization

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init()
    {
    }
    public void SynView() {
        lb_star.text = coin.ToString();
        lb_des.text = "coming soon";
        sp_Name.spriteName = sp_NameText;
        lb_des.text = desString;
        setItemLV(curLv);
    }
	public void LVup(){
		curLv++;
		// getNextPrice runs after the increment, so the label shows the cost of the following
		// level; at full level it falls back to the last price.
		lb_star.text = getNextPrice().ToString();
		setItemLV(curLv);

		if(isFulllv()){
			go_star.SetActive(false);
			go_lvCoin.SetActive(false);
			go_buy.SetActive(false);
		}

	}

	public int getNextPrice(){
		int nextP = 0;

		if(!isFulllv()){
			// Example with prices 1000, 2500, 7500, 15000, 25000: level 2 costs 7500, while level
			// 5 is full and returns 25000.
			nextP = Prices[curLv];
		}else{
			nextP = Prices[Prices.Count-1];
		}

		return nextP;
	}

	public bool isFulllv(){
		if(curLv >= Prices.Count) return true;
		return false;
	}

	public void setItemLV(int lv)
	{
		float temp_lv = lv;
		// The bar is scaled for five levels, so level 3 gives 0.6.
		sl_lv.sliderValue = temp_lv/5;
	}
}
