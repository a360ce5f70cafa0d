/*
 * Shows one clothing item in the dressing-room grid as an icon button, a buy-state badge and an
 * icon that grows while selected. The list view calls init on every rebuild and refreshState when
 * the selection moves. A click marks this item selected and reports its type, list index and
 * ShopMode through the callback.
 */
using UnityEngine;

public class ClothRoomItemView : MonoBehaviour {

	public UISprite _buyStateSp;
	public UISprite _iconSp;
	public UIImageButton _btn;
	
	int type;
	int id;
	ShopMode shopMode;
	ClothRoomItemCallBack callback;
	private Vector3 maxSize;
	private Vector3 minSize;
	bool isSelected;
	bool isOneShow=true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void init(int type, int id, ShopMode shopMode, bool isSelected, ClothRoomItemCallBack callback) {
		this.type = type;
		this.id = id;
		this.shopMode = shopMode;
		this.callback = callback;
		// Sprites and both sizes are set up on the first init only; later calls keep those values.
		if (isOneShow) {
			_btn.normalSprite=shopMode.icon;
			_btn.hoverSprite=shopMode.icon;
			_btn.pressedSprite=shopMode.icon;
			_btn.unClickSprite=shopMode.icon+"~";
			_iconSp.spriteName=shopMode.icon+"~";
			// maxSize is 1.3 times the "~" sprite's inner size, so a 100x80 entry gives (130, 104,
			// 1.3).
			maxSize = new Vector3(_iconSp.GetAtlasSprite().inner.width, _iconSp.GetAtlasSprite().inner.height, 1.0f)*1.3f;
			_iconSp.spriteName=shopMode.icon;
			_iconSp.transform.localScale = new Vector3(_iconSp.GetAtlasSprite().inner.width, _iconSp.GetAtlasSprite().inner.height, 1.0f);
			minSize = new Vector3(_iconSp.GetAtlasSprite().inner.width, _iconSp.GetAtlasSprite().inner.height, 1.0f);
		}

		// An owned or free (payType 0) item shows the equipped badge only if its id matches the
		// player's head or body id; any other item shows the locked badge.
		if(shopMode.isHas>0||shopMode.payType==0){
			if(shopMode.id==GlobalManager.instance.playerInfoController.GetShop_Head_Id()||shopMode.id==GlobalManager.instance.playerInfoController.GetShop_Boby_Id()){
				NGUITools.SetActive(_buyStateSp.gameObject, true);
				_buyStateSp.spriteName = "buyedSign";
			}else{
				NGUITools.SetActive(_buyStateSp.gameObject, false);
			}
			
		} else {
			NGUITools.SetActive(_buyStateSp.gameObject, true);
			_buyStateSp.spriteName = "lockedSign";
		}
		_buyStateSp.transform.localScale = new Vector3(_buyStateSp.GetAtlasSprite().inner.width, _buyStateSp.GetAtlasSprite().inner.height, 1.0f);
		
		isOneShow = false;
		this.isSelected = isSelected;
		_btn.UnClick = isSelected;
		if (isSelected) {
			_iconSp.transform.localScale=maxSize;
		}else{
			_iconSp.transform.localScale=minSize;
		}
	}

	public void refreshState(bool isSelected) {
		// Returns early when the state is unchanged, so refreshing the whole list only touches
		// items that change.
		if (this.isSelected == isSelected) {
			return;
		}
		this.isSelected = isSelected;
		_btn.UnClick = isSelected;
		if (isSelected) {
			_iconSp.transform.localScale=maxSize;
		} else {
			_iconSp.transform.localScale=minSize;
		}
	}

	void  onClickBtn() {
		// Selects itself before the callback; when the list then calls refreshState(true) on this
		// item, it returns at once.
		_iconSp.transform.localScale=maxSize;
		_btn.UnClick = true;
		isSelected=true;
		if (callback != null) {
			callback.Invoke(type, id, shopMode);
		}
	}
}
