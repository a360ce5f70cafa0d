/*
 * Drives the start menu's camera and its 2D panels (career, shop, cloth room) as timed sequences.
 * Each show or back handler picks a target camera anchor (tempTheType) and the current panel
 * (curUI), then queues four method names with delays. execScript fires those names through Invoke:
 * the old panel hides, execCameraMove copies tempTheType into theType, the new panel shows, and
 * execFinish releases theMovingLock. Update eases toward the anchor chosen by theType every frame.
 * While theMovingLock is set, the show, back and endless-mode handlers do nothing, so two
 * sequences cannot overlap.
 */
using System;
using UnityEngine;

public class GameStartMenuControl : MonoBehaviour
{
	public GameObject chuansong_P;
	public GameObject show_P;
	public GameObject cloth_P;
	public GameObject career_P;
	public GameObject career_P_sky;
	public GameObject cloth_P_shop;
	public GameObject UIContain_2D;
	/// <summary>
	/// Length in seconds of the running sequence. execScript overwrites it with the sum of the step
	/// delays, and Update uses it as the fallback timeout for the lock.
	/// </summary>
	private float theMovingTime = 2f;
	private Camera mainC;
	/// <summary>
	/// Anchor that Update eases toward: 1 is chuansong_P, 2 career_P_sky, 3 show_P, 4 cloth_P_shop
	/// and 5 cloth_P. Any other value leaves the camera where it is.
	/// </summary>
	public int theType;
	public GameCareerPanel gameCareerPanel;
	public GameStarMenuUI gameStarMenuUI;
	public GameShopUIManage gameShop;
	public GameObject dressingRoom;
	public bool theMovingLock;
	private float curMovingTime;
	public GameObject[] cameraPath;
	public GameCareerHolographicControl hc;
	/// <summary>
	/// Panel that is open now; backEvent and backEventParams use it to choose which hide method and
	/// which sequence to run.
	/// </summary>
	private GameMenuPoint curUI;
	/// <summary>
	/// When non-empty, equippedCurItem applies this instead of the shop's head item, as the "head"
	/// part; curBody works the same way for "body".
	/// </summary>
	public string curHead = string.Empty;
	public string curBody = string.Empty;
	/// <summary>
	/// Value handed to ShopView.show. backEventParams sets it when leaving the cloth room; showShop
	/// and execGameShop_hideView reset it to 0.
	/// </summary>
	private int clothroomParams;
	/// <summary>
	/// Parallel to execDelayTime: entry i of execDelayTime is the gap between step i and step i+1,
	/// so the last entry only adds to theMovingTime.
	/// </summary>
	private string[] funName;
	private float[] execDelayTime;
	private CareerView careerView;
	private ShopView shopView;
	private ClothRoomView clothRoomView;
	/// <summary>
	/// Anchor queued for execCameraMove. theType changes only when that step fires, so the camera
	/// holds still while the old panel hides.
	/// </summary>
	private int tempTheType;
	private float cameraSpeed = 1.5f;

	private void Start()
	{
		// Keeps the global manager object alive across the scene load that loadEndLess starts.
		GameObject.DontDestroyOnLoad(GlobalManager.instance.globalGameObject);
		this.initView();
		this.equippedCurItem();
	}

	/// <summary>
	/// Dresses the "Bodhi" object. Each shop icon is lowercased and split on '_', and its first two
	/// pieces go to ChangeSuitPart; for example "Suit_Head" becomes ("suit", "head"). Both icons
	/// are split even when curHead or curBody overrides them, so each icon needs at least one '_'
	/// or the [1] index throws.
	/// </summary>
	private void equippedCurItem()
	{
		char[] separator = new char[]
		{
			'_'
		};
		string[] headParts = GlobalManager.instance.shopController.GetHeadShopMode().icon.ToLower().Split(separator);
		string[] bodyParts = GlobalManager.instance.shopController.GetBodyShopMode().icon.ToLower().Split(separator);
		if (this.curHead == string.Empty)
		{
			GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>().ChangeSuitPart(headParts[0], headParts[1]);
		}
		else
		{
			GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>().ChangeSuitPart(this.curHead, "head");
		}
		if (this.curBody == string.Empty)
		{
			GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>().ChangeSuitPart(bodyParts[0], bodyParts[1]);
		}
		else
		{
			GameObject.Find("Bodhi").GetComponent<SkinMeshSystem>().ChangeSuitPart(this.curBody, "body");
		}
	}

	private void Update()
	{
		// While locked, the lock also releases itself once the running sequence's time
		// (theMovingTime) has passed. This frees the menu even if execFinish never runs.
		if (this.theMovingLock)
		{
			this.curMovingTime += Time.deltaTime;
			if (this.curMovingTime >= this.theMovingTime)
			{
				this.curMovingTime = 0f;
				this.theMovingLock = false;
			}
		}
		// Each frame places the camera a fraction t = deltaTime × cameraSpeed of the way from this
		// object's transform to the anchor. At 60 fps, t = 1/60 × 1.5 = 0.025.
		switch (this.theType)
		{
		case 1:
			this.mainC.transform.position = Vector3.Lerp(base.transform.position, this.chuansong_P.transform.position, Time.deltaTime * this.cameraSpeed);
			this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.chuansong_P.transform.rotation, Time.deltaTime * this.cameraSpeed);
			break;
		case 2:
			this.mainC.transform.position = Vector3.Lerp(base.transform.position, this.career_P_sky.transform.position, Time.deltaTime * this.cameraSpeed);
			this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.career_P_sky.transform.rotation, Time.deltaTime * this.cameraSpeed);
			break;
		case 3:
			this.mainC.transform.position = Vector3.Lerp(base.transform.position, this.show_P.transform.position, Time.deltaTime * this.cameraSpeed);
			this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.show_P.transform.rotation, Time.deltaTime * this.cameraSpeed);
			break;
		case 4:
			this.mainC.transform.position = Vector3.Lerp(base.transform.position, this.cloth_P_shop.transform.position, Time.deltaTime * this.cameraSpeed);
			this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.cloth_P_shop.transform.rotation, Time.deltaTime * this.cameraSpeed);
			break;
		case 5:
			this.mainC.transform.position = Vector3.Lerp(base.transform.position, this.cloth_P.transform.position, Time.deltaTime * this.cameraSpeed);
			this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.cloth_P.transform.rotation, Time.deltaTime * this.cameraSpeed);
			break;
		}
	}

	/// <summary>
	/// Snaps the camera to chuansong_P. After a win, the menu opens straight on the career panel
	/// with theType 2 and no timed sequence, so the lock stays off; otherwise the main menu is
	/// shown.
	/// </summary>
	private void initView()
	{
		this.mainC = Camera.mainCamera;
		this.mainC.transform.position = this.chuansong_P.transform.position;
		this.mainC.transform.localRotation = this.chuansong_P.transform.localRotation;
		if (GlobelMember.IsWin)
		{
			base.transform.position = this.career_P_sky.transform.position;
			base.transform.rotation = this.career_P_sky.transform.rotation;
			this.theType = 2;
			this.curUI = GameMenuPoint.lv;
			// hc gets the career type of the level just played, or 0 when no level name is stored.
			if (GlobelMember.IsWin && !string.IsNullOrEmpty(GlobelMember.LoadedLevel))
			{
				this.hc.initView(GlobalManager.instance.careerController.GetCareerModeByName(GlobelMember.LoadedLevel).type);
			}
			else
			{
				this.hc.initView(0);
			}
			this.execGameCareerPanelshowView();
		}
		else
		{
			this.gameStarMenuUI.showView();
		}
	}

	/// <summary>
	/// Picks the next endless map, clears the score, records "MainGame3D" in GlobelMember.LoadScene
	/// and opens GameLoadingScene rather than the game scene itself.
	/// </summary>
	public void loadEndLess()
	{
		if (!this.theMovingLock)
		{
			GlobelMember.LoadedLevel = GlobelMember.map.getNextMapName_fivemap();
			GlobelMember.LoadLevel_Endless = GlobelMember.LoadedLevel;
			PlayerScore.ClearScore();
			GlobelMember.LoadScene = "MainGame3D";
            Application.LoadLevel("GameLoadingScene");
		}
	}

	/// <summary>
	/// With a delay of 1, the menu hides at 0 s, the camera heads to career_P_sky at 0.8 s, the
	/// career panel shows at 2.8 s and the lock drops at 3.8 s.
	/// </summary>
	public void showCareer()
	{
		if (!this.theMovingLock)
		{
			this.tempTheType = 2;
			if (GlobelMember.IsWin && !string.IsNullOrEmpty(GlobelMember.LoadedLevel))
			{
				this.hc.initView(GlobalManager.instance.careerController.GetCareerModeByName(GlobelMember.LoadedLevel).type);
			}
			else
			{
				this.hc.initView(0);
			}
			this.curUI = GameMenuPoint.lv;
			this.execScriptOut("execGameCareerPanelshowView", 1f);
		}
	}

	/// <summary>
	/// Clears clothroomParams so the shop opens with 0, then runs the same 0 / 0.8 / 2.8 / 3.8 s
	/// sequence toward cloth_P_shop.
	/// </summary>
	public void showShop()
	{
		if (!this.theMovingLock)
		{
			this.clothroomParams = 0;
			this.tempTheType = 4;
			this.curUI = GameMenuPoint.shop;
			this.execScriptOut("execGameShop_ShowView", 1f);
		}
	}

	/// <summary>
	/// Activates only cameraPath[index] and deactivates the rest. The loop is fixed at 6, so
	/// cameraPath needs at least six entries, and an index outside 0..5 turns all six off.
	/// </summary>
	private void showCameraPath(int index)
	{
		for (int i = 0; i < 6; i++)
		{
			if (i == index)
			{
				this.cameraPath[i].SetActive(true);
			}
			else
			{
				this.cameraPath[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Starts from the shop: the first step hides the shop view instead of the main menu, and the
	/// camera heads to cloth_P.
	/// </summary>
	public void showClothRoom()
	{
		if (!this.theMovingLock)
		{
			this.tempTheType = 5;
			this.curUI = GameMenuPoint.clothroom;
			this.execScirptOutForClothRoom("execGameShop_ShowClothRoom", 1f);
		}
	}

	public void showBtnBack()
	{
		this.gameStarMenuUI.showBtnBack();
	}

	/// <summary>
	/// tempTheType 1 sends the camera back to chuansong_P and brings the main menu back. From the
	/// cloth room, the sequence goes back to the shop instead. Any other curUI value runs nothing.
	/// </summary>
	public void backEvent()
	{
		if (!this.theMovingLock)
		{
			this.tempTheType = 1;
			string hideFunName = string.Empty;
			float delay = 0f;
			switch (this.curUI)
			{
			case GameMenuPoint.lv:
				hideFunName = "execGameCareerPanelhideView";
				delay = 0.2f;
				this.execScriptBack(hideFunName, delay);
				break;
			case GameMenuPoint.shop:
				hideFunName = "execGameShop_hideView";
				delay = 0.2f;
				this.execScriptBack(hideFunName, delay);
				break;
			case GameMenuPoint.clothroom:
				hideFunName = "execGameShop_hideClothRoom";
				delay = 0.2f;
				this.execScriptBackForClothRoom(hideFunName, delay);
				break;
			}
		}
	}

	/// <summary>
	/// Same as backEvent, except that leaving the cloth room stores Params in clothroomParams. The
	/// following execGameShop_ShowView passes that value to the shop, because the cloth-room hide
	/// step does not reset it.
	/// </summary>
	public void backEventParams(int Params)
	{
		if (!this.theMovingLock)
		{
			this.tempTheType = 1;
			string hideFunName = string.Empty;
			float delay = 0f;
			switch (this.curUI)
			{
			case GameMenuPoint.lv:
				hideFunName = "execGameCareerPanelhideView";
				delay = 0.2f;
				this.execScriptBack(hideFunName, delay);
				break;
			case GameMenuPoint.shop:
				hideFunName = "execGameShop_hideView";
				delay = 0.2f;
				this.execScriptBack(hideFunName, delay);
				break;
			case GameMenuPoint.clothroom:
				this.clothroomParams = Params;
				hideFunName = "execGameShop_hideClothRoom";
				delay = 0.2f;
				this.execScriptBackForClothRoom(hideFunName, delay);
				break;
			}
		}
	}

	/// <summary>
	/// Hiding the shop as the first step also zeroes clothroomParams and hides the back button
	/// before the camera moves to cloth_P.
	/// </summary>
	private void execScirptOutForClothRoom(string showFunName, float delay)
	{
		this.funName = new string[]
		{
			"execGameShop_hideView",
			"execCameraMove",
			showFunName,
			"execFinish"
		};
		this.execDelayTime = new float[]
		{
			0.8f,
			2f,
			delay,
			0f
		};
		this.execScript();
	}

	/// <summary>
	/// Overrides the caller's tempTheType of 1 and its curUI, so the camera returns to cloth_P_shop
	/// and the shop reopens instead of the main menu. With a delay of 0.2, the hide runs at 0 s,
	/// the camera moves at 0.2 s, the shop shows at 2.2 s and the lock drops at 3.0 s.
	/// </summary>
	private void execScriptBackForClothRoom(string hideFunName, float delay)
	{
		this.tempTheType = 4;
		this.curUI = GameMenuPoint.shop;
		this.funName = new string[]
		{
			hideFunName,
			"execCameraMove",
			"execGameShop_ShowView",
			"execFinish"
		};
		this.execDelayTime = new float[]
		{
			delay,
			2f,
			0.8f,
			0f
		};
		this.execScript();
	}

	private void execScriptOut(string showFunName, float delay)
	{
		this.funName = new string[]
		{
			"execGameStarMenuUIhideCurView",
			"execCameraMove",
			showFunName,
			"execFinish"
		};
		this.execDelayTime = new float[]
		{
			0.8f,
			2f,
			delay,
			0f
		};
		this.execScript();
	}

	/// <summary>
	/// Runs in the reverse order of execScriptOut: the given hide runs at once, the camera moves
	/// after the delay, the main menu returns 2 s later and the lock drops 0.8 s after that.
	/// </summary>
	private void execScriptBack(string hideFunName, float delay)
	{
		this.funName = new string[]
		{
			hideFunName,
			"execCameraMove",
			"execGameStartMenuUIShowCurView",
			"execFinish"
		};
		this.execDelayTime = new float[]
		{
			delay,
			2f,
			0.8f,
			0f
		};
		this.execScript();
	}

	/// <summary>
	/// Each name is scheduled with MonoBehaviour.Invoke at the running total of the delays before
	/// it, so names must match this class's methods exactly; renaming an exec method breaks its
	/// step without a compile error. theMovingTime becomes the total, for example 0.8 + 2 + 1 + 0 =
	/// 3.8. That equals the time execFinish fires, so execFinish and Update's fallback release the
	/// lock together.
	/// </summary>
	private void execScript()
	{
		this.theMovingLock = true;
		this.curMovingTime = 0f;
		float stepTime = 0f;
		for (int i = 0; i < this.funName.Length; i++)
		{
			base.Invoke(this.funName[i], stepTime);
			stepTime += this.execDelayTime[i];
		}
		this.theMovingTime = stepTime;
	}

	/// <summary>
	/// Loads the career prefab under UIContain_2D on first use and reuses it afterwards. It shows
	/// the type of the level just won, or 0, then swaps the main menu out without animation.
	/// </summary>
	private void execGameCareerPanelshowView()
	{
		if (this.careerView == null)
		{
			this.careerView = AlnotixTools.loadPrefab("alnotix/levelchoise/Prafab  level  choise", this.UIContain_2D, new Vector3(0f, 0f, 100f)).GetComponent<CareerView>();
		}
		if (GlobelMember.IsWin && !string.IsNullOrEmpty(GlobelMember.LoadedLevel))
		{
			this.careerView.show(GlobalManager.instance.careerController.GetCareerModeByName(GlobelMember.LoadedLevel).type);
		}
		else
		{
			this.careerView.show(0);
		}
		this.gameStarMenuUI.showBtnBack();
		this.gameStarMenuUI.hideView_withoutAnimation();
	}

	private void execGameCareerPanelhideView()
	{
		if (this.careerView != null)
		{
			this.careerView.hide();
		}
		this.gameStarMenuUI.hideBtnBack();
	}

	public void execGameStarMenuUIhideCurView()
	{
		this.gameStarMenuUI.hideCurView();
	}

	private void execGameStartMenuUIShowCurView()
	{
		this.gameStarMenuUI.showView();
	}

	/// <summary>
	/// Loads the shop prefab once and reuses it; it opens with the current clothroomParams.
	/// </summary>
	private void execGameShop_ShowView()
	{
		if (this.shopView == null)
		{
			this.shopView = AlnotixTools.loadPrefab("alnotix/Prefab_GameShop", this.UIContain_2D).GetComponent<ShopView>();
		}
		this.shopView.show(this.clothroomParams);
		this.gameStarMenuUI.showBtnBack();
	}

	/// <summary>
	/// Clears clothroomParams, so only a back from the cloth room carries a value into the next
	/// shop show.
	/// </summary>
	private void execGameShop_hideView()
	{
		if (this.shopView != null)
		{
			this.shopView.hide();
		}
		this.clothroomParams = 0;
		this.gameStarMenuUI.hideBtnBack();
	}

	private void execGameShop_ShowClothRoom()
	{
		if (this.clothRoomView == null)
		{
			this.clothRoomView = AlnotixTools.loadPrefab("alnotix/Prefab_ClothRoom", this.UIContain_2D).GetComponent<ClothRoomView>();
		}
		this.clothRoomView.show();
	}

	private void execGameShop_hideClothRoom()
	{
		if (this.clothRoomView != null)
		{
			this.clothRoomView.hide();
		}
	}

	/// <summary>
	/// Only this step changes theType, so Update starts easing toward the new anchor in the middle
	/// of the sequence.
	/// </summary>
	private void execCameraMove()
	{
		this.theType = this.tempTheType;
	}

	private void execFinish()
	{
		this.theMovingLock = false;
	}
}
