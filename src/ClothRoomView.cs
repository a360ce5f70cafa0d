/*
 * Runs the dressing-room screen, with tabbed head and body item grids, a preview on the scene's
 * "Bodhi" character, a bottom bar that offers buy or equip or shows equipped, and coin and gem
 * counters. Item views report selections to selectCallBack, which previews the part and updates
 * the bar through bottomShowState. curShopMode holds that selection, and buy and equip act on it.
 * show must run before the tab handlers because it captures the container positions they reuse.
 * Global event handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class ClothRoomView : MonoBehaviour {

	public GameObject _leftFlashObj;
	public GameObject _rightFlashObj;
	public GameObject _coinPanelObj;
	public GameObject _buyBtnObj;
	public UILabel _needNumTxt;
	public UISprite _payModeSp;
	public GameObject _owedBtnObj;
	public UILabel _owedTxt;
	public GameObject _equippedObj;
	public UISprite _equippedSp;
	
	public UILabel _headBtnTxt;
	public UILabel _bodyBtnTxt;

	public UILabel _coinTxt;
	public UILabel _gemTxt;

	public UIImageButton _headBtn;
	public UIImageButton _bodyBtn;
	public UISprite _stopSp;

	public UIGrid _headGrid;
	public GameObject _headContainObj;
	public UIGrid _bodyGrid;
	public GameObject _bodyContainObj;

	/// <summary>
	/// Item views are kept by list index, so view i shows ShopMode i of that type; null means no
	/// views exist yet.
	/// </summary>
	ArrayList headItemViewArr;
	ArrayList bodyItemViewArr;
	GameStartMenuControl Smc;
	DressingRoomAction Ra;
	Vector3 mheadContainPos;
	Vector3 mBodyContainPos;
	/// <summary>
	/// These flags are true only while a tab is opening, so rebuilds caused by player-info changes
	/// do not call bottomShowState for each item.
	/// </summary>
	bool isOneLoadHeadList = true;
	bool isOneLoadBodyList = true;

	// Use this for initialization
	void Start () {
		LanguageChangeEvent();
		_coinTxt.text = GlobalManager.instance.playerInfoController.GetCoin().ToString();
		_gemTxt.text = GlobalManager.instance.playerInfoController.GetDiamond().ToString();
		// These handlers refer to this view, so OnDestroy removes them.
		GlobalManager.instance.globalEventController.PlayerInfoChangeEvent += refreshPlayerInfoChanged;
		GlobalManager.instance.globalEventController.LanguageChangeEvent += LanguageChangeEvent;

		// Makes onBackBtn the back-key action once the delay, here zero, has passed.
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0,onBackBtn));
	}
	
	// Update is called once per frame
	bool isDance=false;
	void Update () {
		// isDance is set by onStopBtn; once the dance clip stops, the button sprite goes back to
		// "caidan1" and the flag clears, so this runs once per dance.
		if(isDance&&Ra!=null&&!Ra.animation.IsPlaying("dance")){
			_stopSp.spriteName="caidan1";
			isDance=false;
		}
	}

	void OnDestroy() {
		GlobalManager.instance.globalEventController.PlayerInfoChangeEvent -= refreshPlayerInfoChanged;
		GlobalManager.instance.globalEventController.LanguageChangeEvent -= LanguageChangeEvent;
		StopCoroutine("createHeadItem");
		StopCoroutine("createBodyItem");
	}

	public void show() {

		// Tabs reuse these y and z values and only move x between 0 and -1000, so this capture
		// must come before onHeadBtn.
		mheadContainPos = _headContainObj.transform.localPosition;
		mBodyContainPos = _bodyContainObj.transform.localPosition;

		onHeadBtn();
		TweenPosition.Begin(_leftFlashObj, 0.5f, new Vector3(0, 0, 0));
		// The coin panel appears only when the right tween finishes.
		TweenPosition.Begin(_rightFlashObj, 0.5f, new Vector3(0, 0, 0)).onFinished += onFinishedShow;
	}
	
	public void hide() {
		// When the left tween finishes, the whole view is destroyed and unused assets are
		// unloaded, so nothing may use this view after hide.
		TweenPosition.Begin(_leftFlashObj, 0.5f, new Vector3(-500, 0, 0)).onFinished += onFinishedHide;
		TweenPosition.Begin(_rightFlashObj, 0.5f, new Vector3(500, 0, 0));
	}

	void onFinishedShow(UITweener tween) {
		// Removes itself so that a later run of the same tweener does not call it again.
		tween.onFinished -= onFinishedShow;
		
		NGUITools.SetActive(_coinPanelObj, true);
	}
	
	void onFinishedHide(UITweener tween) {
		tween.onFinished -= onFinishedHide;
		
		NGUITools.SetActive(_coinPanelObj, false);
		
		NGUITools.Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	int curPayResult;
	void onBuyBtn() {
		// A result of 0 equips the item at once; any other result opens a two-button dialog whose
		// text id is 69 for payType 2 items and 70 otherwise.
		curPayResult = GlobalManager.instance.shopController.buyShop(curShopMode);
		if (curPayResult == 0) {
			GlobalManager.instance.shopController.SetPlayerHeadAndBody(curShopMode);
		} else {
			GlobalManager.instance.dialogController.showTwoButtonDialog(GlobalManager.instance.languageController.GetLanguageByID(curShopMode.payType==2?69:70, null), transform.parent.gameObject, new Vector3(0, 0, -100), yesCallBack, noCallBack);
			// While the dialog is open, the back key runs EKA_NoButtonByEKA.
			StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0.0f, EKA_NoButtonByEKA));
		}
	}
	
	SkinMeshSystem bohi;
	void yesCallBack() {
		// Found by name on first use, so the scene must hold a "Bodhi" object with a
		// SkinMeshSystem.
		if (bohi == null) {
			bohi = GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>();
		}
		// Puts the equipped head and body back on the character, undoing any preview, before
		// passing curPayResult to the main camera's GameStartMenuControl. An icon "x_y" gives part
		// "x" and value "y"; an icon without '_' would throw.
		bohi.ChangeSuitPart(GlobalManager.instance.shopController.GetHeadShopMode().icon.Split('_')[0], GlobalManager.instance.shopController.GetHeadShopMode().icon.Split('_')[1]);
		bohi.ChangeSuitPart(GlobalManager.instance.shopController.GetBodyShopMode().icon.Split('_')[0], GlobalManager.instance.shopController.GetBodyShopMode().icon.Split('_')[1]);
		if (Smc == null) {
			Smc = Camera.main.GetComponent<GameStartMenuControl>();
		}
		Smc.backEventParams(curPayResult);
	}
	
	void onEquitBtn() {
		// Equips the previewed item without paying; it is reached through the owned button that
		// bottomShowState shows.
		GlobalManager.instance.shopController.SetPlayerHeadAndBody(curShopMode);
	}
	
	void onBackBtn() {
		// Clears the back-key action first, so another press cannot run this again while the
		// screen is closing.
		EscapeKeyInfo.SetEKeyActivity(null);
		
		if (bohi == null) {
			bohi = GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>();
		}
		bohi.ChangeSuitPart(GlobalManager.instance.shopController.GetHeadShopMode().icon.Split('_')[0], GlobalManager.instance.shopController.GetHeadShopMode().icon.Split('_')[1]);
		bohi.ChangeSuitPart(GlobalManager.instance.shopController.GetBodyShopMode().icon.Split('_')[0], GlobalManager.instance.shopController.GetBodyShopMode().icon.Split('_')[1]);
		if (Smc == null) {
			Smc = Camera.main.GetComponent<GameStartMenuControl>();
		}
		Smc.backEvent();
	}

	int state;
	ShopMode curShopMode;

	void onStopBtn() {
		if (Ra == null) {
			Ra = GameObject.Find("Bodhi").GetComponent<DressingRoomAction>();
		}
		Ra.BodhiDanceAction();
		// isDance is read after the call; the button sprite flips between its two names on each
		// press.
		isDance=Ra.animation.IsPlaying("dance");
		_stopSp.spriteName=_stopSp.spriteName=="caidan1"?"caidan2":"caidan1";
	}
	
	void onHeadBtn() {

        // StartCoroutine runs createHeadItem up to its first yield at once, and the whole loop
        // comes before that yield, so the flag is still true while the equipped item's bar state
        // is set.
        isOneLoadHeadList=true;

        // state (0 for head, 1 for body) tells refreshPlayerInfoChanged which list to rebuild.
        // Clearing curShopMode makes the rebuild mark the player's equipped item.
        state = 0;
		_headBtn.UnClick = true;
		_bodyBtn.UnClick = false;
		_headContainObj.transform.localPosition = new Vector3(0, mheadContainPos.y, mheadContainPos.z);
		_bodyContainObj.transform.localPosition = new Vector3(-1000, mBodyContainPos.y, mBodyContainPos.z);
		curShopMode = null;
		StartCoroutine(createHeadItem());
        isOneLoadHeadList=false;
    }
	
	void onBodyBtn() {

        isOneLoadBodyList=true;

        // The body tab works like the head tab, with state 1 and the head container moved off
        // view.
        state = 1;
		_headBtn.UnClick = false;
		_bodyBtn.UnClick = true;
		_headContainObj.transform.localPosition = new Vector3(-1000, mheadContainPos.y, mheadContainPos.z);
		_bodyContainObj.transform.localPosition = new Vector3(0, mBodyContainPos.y, mBodyContainPos.z);
		curShopMode = null;
		StartCoroutine(createBodyItem());
        isOneLoadBodyList=false;
    }
	
	IEnumerator createHeadItem() {
		// Reuses views for indices below the existing count and creates new prefab items for the
		// rest, placed at y = -cellHeight * i (a cellHeight of 120 and i of 3 give -360). An empty
		// list destroys every view.
		var shopModeArr = GlobalManager.instance.shopController.GetShopModeByType(GlobalConfig.SHOP_TYPE_HEAD);
		var len = shopModeArr.Count;
		if (len <= 0) {
			if (headItemViewArr != null) {
				foreach (ClothRoomItemView objitem in headItemViewArr) {
					NGUITools.Destroy(objitem.gameObject);
				}
			}
			headItemViewArr = null;
		} else {
			if (headItemViewArr == null) {
				headItemViewArr = new ArrayList();
			}
            int count = headItemViewArr.Count;
			bool isEquiting = false;
			for (int i = 0; i < len; i++) {
				if (shopModeArr[i] == null) {
					continue;
				}
				var shopMode = shopModeArr[i] as ShopMode;
				// With no selection, the equipped head is marked; otherwise the current selection
				// is marked, so rebuilds keep the preview highlighted.
				isEquiting = curShopMode==null?GlobalManager.instance.shopController.GetHeadShopMode().id == shopMode.id:curShopMode.id==shopMode.id;
				if (i >= count) {
					var obj = AlnotixTools.loadPrefab("alnotix/Prefab_ClothItem", _headGrid.gameObject, new Vector3(0, -_headGrid.cellHeight * i, 0));
					var item = obj.GetComponent<ClothRoomItemView>();
					item.init(0, i, shopMode, isEquiting, selectCallBack);
					if (isOneLoadHeadList && isEquiting) {
                        bottomShowState(shopMode);
                    }
                    headItemViewArr.Add(item);
				} else {
					if (headItemViewArr[i] != null) {
						var item = headItemViewArr[i] as ClothRoomItemView;
						item.init(0, i, shopMode, isEquiting, selectCallBack);
						if (isOneLoadHeadList && isEquiting) {
                            bottomShowState(shopMode);
                        }
                    } else {
						var obj = AlnotixTools.loadPrefab("alnotix/Prefab_ClothItem", _headGrid.gameObject, new Vector3(0, -_headGrid.cellHeight * i, 0));
						var item = obj.GetComponent<ClothRoomItemView>();
						item.init(0, i, shopMode, isEquiting, selectCallBack);
						if (isOneLoadHeadList && isEquiting) {
                            bottomShowState(shopMode);
                        }
                        headItemViewArr[i] = item;
					}
				}
			}
			yield return 0;
		}
	}
	
	IEnumerator createBodyItem() {
		// Same reconcile as createHeadItem, for body items with type 1.
		var shopModeArr = GlobalManager.instance.shopController.GetShopModeByType(GlobalConfig.SHOP_TYPE_BODY);
		var len = shopModeArr.Count;
		if (len <= 0) {
			if (bodyItemViewArr != null) {
				foreach (ClothRoomItemView objitem in bodyItemViewArr) {
					NGUITools.Destroy(objitem.gameObject);
				}
			}
			bodyItemViewArr = null;
		} else {
			if (bodyItemViewArr == null) {
				bodyItemViewArr = new ArrayList();
			}
            int count = bodyItemViewArr.Count;
			bool isEquiting = false;
			for (int i = 0; i < len; i++) {
				if (shopModeArr[i] == null) {
					continue;
				}
				var shopMode = shopModeArr[i] as ShopMode;
				// Marks the equipped body when nothing is selected, otherwise the current
				// selection.
				isEquiting = curShopMode==null?GlobalManager.instance.shopController.GetBodyShopMode().id==shopMode.id:curShopMode.id==shopMode.id;
				if (i >= count) {
					var obj = AlnotixTools.loadPrefab("alnotix/Prefab_ClothItem", _bodyGrid.gameObject, new Vector3(0, -_bodyGrid.cellHeight * i, 0));
					var item = obj.GetComponent<ClothRoomItemView>();
					item.init(1, i, shopMode, isEquiting, selectCallBack);
					if (isOneLoadBodyList && isEquiting) {
                        bottomShowState(shopMode);
                    }
                    bodyItemViewArr.Add(item);
				} else {
					if (bodyItemViewArr[i] != null) {
						var item = bodyItemViewArr[i] as ClothRoomItemView;
						item.init(1, i, shopMode, isEquiting, selectCallBack);
						if (isOneLoadBodyList && isEquiting) {
                            bottomShowState(shopMode);
                        }
                    } else {
						var obj = AlnotixTools.loadPrefab("alnotix/Prefab_ClothItem", _bodyGrid.gameObject, new Vector3(0, -_bodyGrid.cellHeight * i, 0));
						var item = obj.GetComponent<ClothRoomItemView>();
						item.init(1, i, shopMode, isEquiting, selectCallBack);
						if (isOneLoadBodyList && isEquiting) {
                            bottomShowState(shopMode);
                        }
                        bodyItemViewArr[i] = item;
					}
				}
			}
			yield return 0;
		}
	}

	void selectCallBack(int type, int id, ShopMode shopMode) {
		int i = 0;
		int len = 0;
		// Preview and bottom bar come first, then only the view at index id in the matching list
		// (type 0 head, otherwise body) is set as selected.
		bottomShowState(shopMode);
		if (type == 0) {
			if (headItemViewArr != null) {
				len = headItemViewArr.Count;
				for (i = 0; i < len; i++) {
					if (headItemViewArr[i] != null) {
						var item = headItemViewArr[i] as ClothRoomItemView;
						item.refreshState(id==i);
					}
				}
			}
		} else {
			if (bodyItemViewArr != null) {
				len = bodyItemViewArr.Count;
				for (i = 0; i < len; i++) {
					if (bodyItemViewArr[i] != null) {
						var item = bodyItemViewArr[i] as ClothRoomItemView;
						item.refreshState(id==i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Three states: equipped (owned or free, and the id matches the player's head or body), owned
	/// with the equip button, or not owned with the buy button. The price is the diamond cost when
	/// payType is 2 and the coin cost otherwise.
	/// </summary>
	void bottomShowState(ShopMode shopMode) {
		if (bohi == null) {
			bohi = GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>();
		}
		bohi.ChangeSuitPart(shopMode.icon.Split('_')[0], shopMode.icon.Split('_')[1]);
		curShopMode=shopMode;
		if (curShopMode.isHas > 0 || curShopMode.payType == 0) {
			if(curShopMode.id == GlobalManager.instance.playerInfoController.GetShop_Head_Id()||curShopMode.id == GlobalManager.instance.playerInfoController.GetShop_Boby_Id()){
				NGUITools.SetActive(_buyBtnObj, false);
				NGUITools.SetActive(_owedBtnObj, false);
				NGUITools.SetActive(_equippedObj, true);
			}else{
				NGUITools.SetActive(_buyBtnObj, false);
				NGUITools.SetActive(_owedBtnObj, true);
				NGUITools.SetActive(_equippedObj, false);
			}
		} else {
			NGUITools.SetActive(_buyBtnObj, true);
			NGUITools.SetActive(_owedBtnObj, false);
			NGUITools.SetActive(_equippedObj, false);
			_needNumTxt.text = curShopMode.payType==2?curShopMode.diamond.ToString():curShopMode.coin.ToString();
			_payModeSp.spriteName = payModeSpName(curShopMode.payType);
		}
	}

	void refreshPlayerInfoChanged() {

		if (state == 0) {
			// Rebuilds only the open tab to refresh its badges; since the load flags are false
			// here, the bottom bar is refreshed once, below.
			StartCoroutine(createHeadItem());
		}
		if (state == 1) {
			StartCoroutine(createBodyItem());
		}

		bottomShowState(curShopMode);
		
		_coinTxt.text = GlobalManager.instance.playerInfoController.GetCoin().ToString();
		_gemTxt.text = GlobalManager.instance.playerInfoController.GetDiamond().ToString();
	}

	void LanguageChangeEvent() {
		
		// The equipped sprite is picked by language and sized to its atlas entry; text ids 40, 37
		// and 38 fill the owned, head and body labels.
		if (GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName == GlobalConfig.ENGLISH) {
			_equippedSp.spriteName = "selected_e";
		} else {
			_equippedSp.spriteName = "selected_s";
		}
		
		_equippedSp.transform.localScale=new Vector3(_equippedSp.GetAtlasSprite().inner.width, _equippedSp.GetAtlasSprite().inner.height, 1.0f);
		
		_owedTxt.text = GlobalManager.instance.languageController.GetLanguageByID(40, null);
		_headBtnTxt.text = GlobalManager.instance.languageController.GetLanguageByID(37, null);
		_bodyBtnTxt.text = GlobalManager.instance.languageController.GetLanguageByID(38, null);
	}

	string payModeSpName(int payMode) {
		var name = string.Empty;
		// payMode 1 gives the coin sprite; any other value, including 0, gives the diamond sprite.
		if (payMode == 1) {
			name = "coinSignBig";
		} else {
			name = "diamondSignBig";
		}
		return name;
	}

	void noCallBack() {
		// Makes onBackBtn the back-key action again once the dialog is gone.
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0.0f, onBackBtn));
	}
	
	void EKA_NoButtonByEKA() {
		// The dialog is found by its clone name and destroyed here, since this path does not go
		// through the dialog's own buttons.
		NGUITools.Destroy(GameObject.Find("Prefab_Dialog_TwoButton(Clone)"));
		noCallBack();
	}
}
