/*
 * Renders one wardrobe tile from its price, status, sprite name and object name. changeView has to
 * run before showSelectedView, because defaultScale stays (0,0,0) until changeView captures the
 * sprite's current scale.
 */
using UnityEngine;

public enum GameClothRoomItemStatu{
	notBuy,
	alreadyBuy,
	equipped
}

public class GameClothRoomItem : MonoBehaviour {
	public	UISprite	sp_Content;
	public  UILabel   	lb_Price;	
	public  UISprite	sp_Statu;
	
	public GameClothRoomManage roomManage;
	public int price;  // the diamond price
	
	public GameClothRoomItemStatu statu;
	
	public string			spName;
	public string			altasName;
	
	public Vector3 defaultScale;
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void changeView(){
		lb_Price.text = price.ToString();
		switch(statu){
			case GameClothRoomItemStatu.notBuy:
				sp_Statu.spriteName = "lock";
				break;
			case GameClothRoomItemStatu.alreadyBuy:
				sp_Statu.spriteName = "buyed";
				break;
			// Both bought and equipped items show the same "buyed" badge; only notBuy shows the
			// lock.
			case GameClothRoomItemStatu.equipped:
				sp_Statu.spriteName = "buyed";
				break;
		}
		
		
		sp_Content.spriteName = altasName;
		// The object takes spName because GameClothRoomManage's click handler splits the clicked
		// object's name on '_' into suit and part.
		sp_Content.gameObject.name = spName;
		defaultScale = sp_Content.gameObject.transform.localScale;
	}
	
	public void showSelectedView(bool isshow){
		if(isshow){
			// For example, atlas name "11" becomes "11_select", and the sprite is drawn at 1.2
			// times its captured scale.
			sp_Content.spriteName = altasName +"_select";
			sp_Content.gameObject.transform.localScale = defaultScale * 1.2f; 
		}else
		{
			sp_Content.spriteName = altasName;
			sp_Content.gameObject.transform.localScale = defaultScale; 
		}
	}
}
