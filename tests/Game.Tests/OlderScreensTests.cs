/*
 * Tests older screens, each assembled in code from plain GameObjects: the camera menu, the upgrade
 * shop and its bank, the level and world grids, the career tiles and their panel, the dressing
 * room, save-me, result and switch widgets, and some old menu handlers. Under and C make named
 * objects and components under a parent, and Shop, Tile and CareerTile build on them. Await polls
 * frames against a 10-second wall clock so web answers can arrive. Tests first set GlobelMember
 * values or saved progress and then wake the screens, which read them on wake. Like MenuTests, the
 * class keeps the last loaded level name through Host.LevelLoaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J21: the older menu, level grid, career tiles, shop, dressing room, save-me and result screens.</summary>
	public class OlderScreensTests : GameTest
	{
		/// <summary>
		/// Name of the last level loaded; null until a load happens, and reset to null by tests
		/// that need to see the absence of a load.
		/// </summary>
		string loaded;

		public OlderScreensTests() { Host.LevelLoaded += Loaded; }
		public override void Dispose() { Host.LevelLoaded -= Loaded; base.Dispose(); }
		void Loaded(string level) { loaded = level; }

		/// <summary>
		/// The GameObject constructor adds the listed components; with a null parent the object
		/// stays at the scene root.
		/// </summary>
		internal static GameObject Under(GameObject parent, string name, params Type[] types)
		{
			GameObject go = new GameObject(name, types);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>Frames until the condition holds, a millisecond apart, so that the web stand-in can answer (at most 10 s).</summary>
		internal static bool Await(Func<bool> condition)
		{
			// The deadline is wall-clock time, not a frame count. The last call checks once more,
			// so success on the final pass still counts.
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
			{
				Host.RunFrames(1);
				System.Threading.Thread.Sleep(1);
			}
			return condition();
		}

		/// <summary>
		/// Makes a child object holding one T and returns that component.
		/// </summary>
		internal static T C<T>(GameObject parent, string name) where T : Component { return Under(parent, name, typeof(T)).GetComponent<T>(); }

		/// <summary>
		/// Records, in order of arrival, the notifications it was registered for; its methods are
		/// named after those notifications.
		/// </summary>
		internal class Observer : MonoBehaviour
		{
			public List<string> heard = new List<string>();
			void SaveBodhiTimeOut() { heard.Add("SaveBodhiTimeOut"); }
			void ReliveBodhi() { heard.Add("ReliveBodhi"); }
		}

		/// <summary>The old shop with one upgrade row; its buy button sends btnBuyEvent.</summary>
		internal static GameShopUIManage Shop()
		{
			GameShopUIManage shop = Make<GameShopUIManage>("UIShop");
			GameObject s = shop.gameObject;
			// Upgrades and bank both sit under offset, whose active flag tells whether the shop is
			// shown.
			shop.offset = Under(s, "offset");
			shop.go_upgrades = Under(shop.offset, "upgrades");
			shop.go_bank = Under(shop.offset, "bank");
			shop.go_coinPanel = Under(s, "coinPanel");
			shop.lb_coin = C<UILabel>(shop.go_coinPanel, "coin");
			shop.lb_diamond = C<UILabel>(shop.go_coinPanel, "diamond");
			shop.go_top_btns = new List<GameObject> { Under(s, "btnUpgrade"), Under(s, "btnBank") };
			shop.go_top_sp = new List<GameObject> { Under(s, "spUpgrade"), Under(s, "spBank") };
			GameShopUIItem item = C<GameShopUIItem>(shop.go_upgrades, "item");
			item.sp_Name = C<UISprite>(item.gameObject, "name");
			item.lb_star = C<UILabel>(item.gameObject, "star");
			item.lb_des = C<UILabel>(item.gameObject, "des");
			item.sl_lv = C<UISlider>(item.gameObject, "lv");
			item.go_star = Under(item.gameObject, "goStar");
			item.go_lvCoin = Under(item.gameObject, "goLvCoin");
			// The buy button sends btnBuyEvent to the shop object itself.
			item.go_buy = Button(item.gameObject, "buy", s, "btnBuyEvent");
			shop.shopItems = new[] { item };
			// No bank packs at first; the shop test adds two later.
			shop.shopItems_bank = new GameShopUIItem_bank[0];
			return Wake(shop);
		}

		[Fact]
		public void J21_OldMenuMakesItsButtonsMovesTheCameraOpensLevelsAndShopAndGoesBack()
		{
			MenuControl menu = Make<MenuControl>("Camera");
			menu.gameObject.AddComponent<Camera>();
			menu.tag = "MainCamera";
			menu.chuansong_P = Under(null, "chuansong_P");
			menu.career_P_sky = Under(null, "career_P_sky");
			// The sky anchor at (0,50,-10) is the camera target of the career button.
			menu.career_P_sky.transform.position = new Vector3(0, 50, -10);
			menu.go_level = Under(null, "level");
			menu.go_level.SetActive(false);
			menu.go_setting = Under(null, "setting");
			menu.dressingRoom = Under(null, "dressingRoom");
			// Main_Button starts empty; the menu fills it with four buttons whose names carry an
			// index prefix, such as 2_CAREER.
			Under(null, "Main_Button", typeof(MainMenuButton));
			UIPanel back = C<UIPanel>(null, "Back");
			GameObject backBtn = Button(back.gameObject, "backBtn", menu.gameObject, "MoveBack");
			GameShopUIManage shop = Shop();
			menu.go_UIShop = shop.gameObject;
			Wake(menu);
			Host.RunFrames(1);

			Transform buttons = GameObject.Find("Main_Button").transform;
			Assert.Equal(4, buttons.childCount);
			GameObject career = Child(buttons.gameObject, "2_CAREER");
			Assert.Equal("CAREER", career.GetComponentInChildren<UILabel>().text);
			Assert.Same(menu.gameObject, career.GetComponent<UIButtonMessage>().target);
			// At start the back panel is disabled and the shop is hidden.
			Assert.False(back.enabled);
			Assert.False(shop.offset.activeSelf);

			Click(career);
			// At 0.7 s the level view is on and the settings are off. The back panel is enabled
			// only by about 1.9 s, when the camera is within 0.5 of the sky anchor.
			Host.RunSeconds(0.7f);
			Assert.True(menu.go_level.activeSelf);
			Assert.False(menu.go_setting.activeSelf);
			Host.RunSeconds(1.2f);
			Assert.True(back.enabled);
			Assert.True(Vector3.Distance(menu.transform.position, menu.career_P_sky.transform.position) < 0.5f);

			Click(Child(buttons.gameObject, "4_SHOP"));
			Host.RunSeconds(1.2f);
			Assert.True(shop.offset.activeSelf);
			// Coins start at 100000. The first upgrade costs 1000, leaving 99000; the next price
			// shows 2500, and the slider at 0.2 is level 1 of the 5 levels.
			Assert.Equal("100000", shop.lb_coin.text);
			GameShopUIItem item = shop.shopItems[0];
			Assert.Equal("1000", item.lb_star.text);
			Click(item.go_buy);
			Assert.Equal(99000, GlobelMember.ReallCoin);
			Assert.Equal("99000", shop.lb_coin.text);
			Assert.Equal("2500", item.lb_star.text);
			Assert.Equal(0.2f, item.sl_lv.sliderValue, 3);

			Click(backBtn);
			Host.RunSeconds(2f);
			Assert.False(back.enabled);
			Assert.False(shop.offset.activeSelf);
			Assert.True(menu.go_setting.activeSelf);
			// Back returns the camera to within 0.5 of the origin and hides the shop again.
			Assert.True(menu.transform.position.magnitude < 0.5f);
			Click(Child(buttons.gameObject, "1_ENDLESS"));
			Host.RunFrames(1);
			// The endless button loads MainGame3D directly, without the loading scene.
			Assert.Equal("MainGame3D", loaded);
		}

		[Fact]
		public void ShopUpgradeStopsAtTooFewCoinsAndAtFullLevelAndABankPackPaysItsOwnCurrency()
		{
			GameShopUIManage shop = Shop();
			shop.show();
			GameShopUIItem item = shop.shopItems[0];
			// 999 coins is one short of the 1000 price, so the click buys nothing and the level
			// stays 0.
			GlobelMember.ReallCoin = 999;
			Click(item.go_buy);
			Assert.Equal(999, GlobelMember.ReallCoin);
			Assert.Equal(0, item.curLv);

			GlobelMember.ReallCoin = 60000;
			// Of six clicks with 60000 coins, five upgrades go through, starting at 1000 and 2500
			// and adding up to 51000. The sixth does nothing at level 5, where the buy button
			// hides.
			for (int i = 0; i < 6; i++) Click(item.go_buy);
			Assert.Equal(60000 - 51000, GlobelMember.ReallCoin);
			Assert.Equal(5, item.curLv);
			Assert.False(item.go_buy.activeSelf);

			GameShopUIItem_bank coins = C<GameShopUIItem_bank>(shop.go_bank, "coins"), gems = C<GameShopUIItem_bank>(shop.go_bank, "gems");
			coins.sellCoin = 6000; coins.iap_id = "c1";
			gems.sellDiamond = 50; gems.iap_id = "d1";
			shop.shopItems_bank = new[] { coins, gems };
			Host.RunFrames(1);
			GlobalEventController events = GlobalManager.instance.globalEventController;
			// Only d1 matches a pack: its 50 diamonds raise 1000 to 1050. The unknown id changes
			// nothing, and coins stay at 9000.
			events.SendBuyIosShopSucceedEvent("d1");
			events.SendBuyIosShopSucceedEvent("nope");
			Assert.Equal(9000, GlobelMember.ReallCoin);
			Assert.Equal(1050, GlobelMember.RealDiamond);
			Assert.Equal("1050", shop.lb_diamond.text);

			// The bank tab slides the bank to 0 and the upgrades to x = -1000, and lights the
			// second top sprite.
			shop.SendMessage("btn_bank");
			Assert.Equal(Vector3.zero, shop.go_bank.transform.localPosition);
			Assert.Equal(new Vector3(-1000, 0, 0), shop.go_upgrades.transform.localPosition);
			Assert.True(shop.go_top_sp[1].activeSelf);
			UnityEngine.Object.Destroy(shop.gameObject);
			Host.RunFrames(1);
			// Once the shop is destroyed, a purchase event no longer adds diamonds.
			events.SendBuyIosShopSucceedEvent("d1");
			Assert.Equal(1050, GlobelMember.RealDiamond);
		}

		/// <summary>Item template for the level grid and the world choice.</summary>
		static GameObject Tile(string name, Type script, string handler, params string[] sprites)
		{
			// The template carries the item script, a panel, a collider and a button message for
			// the named handler, plus one UISprite child for each sprite name.
			GameObject t = Under(null, name, script, typeof(UIPanel), typeof(BoxCollider), typeof(UIButtonMessage));
			t.GetComponent<UIButtonMessage>().functionName = handler;
			foreach (string s in sprites) C<UISprite>(t, s);
			return t;
		}

		[Fact]
		public void LevelGridShowsLocksAndStarsPerWorldAndLoadsAnUnlockedLevel()
		{
			// Pass level 2 plus star marks: index 0 has 3 stars, index 1 has 1, and index 6 (the
			// first level of the second world) has 2.
			GlobelMember.IsWin = true;
			GlobelMember.PassLevel = 2;
			GlobelMember.LevelMark[0] = 3;
			GlobelMember.LevelMark[1] = 1;
			GlobelMember.LevelMark[6] = 2;
			// The camera, the back panel and the Menu_Sprite collider all start disabled; after
			// two frames they are switched on and theType is 2.
			Under(null, "Camera", typeof(MenuControl)).GetComponent<MenuControl>().enabled = false;
			UIPanel back = C<UIPanel>(null, "Back");
			back.enabled = false;
			C<BoxCollider>(null, "Menu_Sprite").enabled = false;
			AddLevelItem levels = Under(null, "levelChoice", typeof(UIGrid), typeof(AddLevelItem)).GetComponent<AddLevelItem>();
			levels.bg = Tile("levelTemplate", typeof(InitItem), "LoadLevel", "number", "star_L", "star_R", "star_M");
			AddSceneItem worlds = Under(null, "sceneChoice", typeof(UIGrid), typeof(AddSceneItem)).GetComponent<AddSceneItem>();
			worlds.item = Tile("sceneTemplate", typeof(InitSceneChoiceItem), "LoadScene", "icon");
			Host.RunFrames(2);

			Assert.Equal(2, GameObject.Find("Camera").GetComponent<MenuControl>().theType);
			Assert.True(back.enabled);
			Assert.True(GameObject.Find("Menu_Sprite").collider.enabled);
			Transform grid = levels.transform;
			// One grid child per level of a world, six in all; before LevelItemShow even the first
			// one is not clickable.
			Assert.Equal(6, grid.childCount);
			Assert.False(grid.GetChild(0).collider.enabled);

			levels.LevelItemShow();
			worlds.SceneItemShow();
			Func<int, string, UISprite> sprite = (i, n) => grid.GetChild(i).Find(n).GetComponent<UISprite>();
			// World one: levels 1 and 2 are open under pass level 2 and get red numbers, while
			// level 3 gets a blue number and no collider. Three stars show as star_M, and one star
			// shows star_L only.
			Assert.Equal("1_r", sprite(0, "number").spriteName);
			Assert.True(sprite(0, "star_M").enabled);
			Assert.Equal("2_r", sprite(1, "number").spriteName);
			Assert.True(sprite(1, "star_L").enabled && !sprite(1, "star_R").enabled);
			Assert.Equal("3_b", sprite(2, "number").spriteName);
			Assert.False(grid.GetChild(2).collider.enabled);
			Assert.Equal("Desert", GameObject.Find("1Desert").transform.Find("icon").GetComponent<UISprite>().spriteName);
			Assert.Equal(80f, GameObject.Find("1Desert").transform.localScale.x);

			// Choosing world 2 scales it to 80 and world 1 back to 50. The first tile then shows
			// mark index 6, two stars as star_R, with a blue number, and clicking it loads
			// nothing.
			Click(GameObject.Find("2Easter"));
			Assert.Equal(80f, GameObject.Find("2Easter").transform.localScale.x);
			Assert.Equal(50f, GameObject.Find("1Desert").transform.localScale.x);
			Assert.Equal("1_b", sprite(0, "number").spriteName);
			Assert.True(sprite(0, "star_R").enabled && !sprite(0, "star_M").enabled);
			Click(grid.GetChild(0).gameObject);
			Host.RunFrames(1);
			Assert.Null(loaded);

			// Back on world one, the second tile loads y2 straight into MainGame3D.
			Click(GameObject.Find("1Desert"));
			Click(grid.GetChild(1).gameObject);
			Host.RunFrames(1);
			Assert.Equal("y2", GlobelMember.LoadedLevel);
			Assert.Equal("MainGame3D", loaded);
		}

		/// <summary>
		/// Makes a career tile for the given scene. Its stars start disabled, so only the ones the
		/// tile turns on show; the button sends btnclick_LoadLevel and scales when pressed.
		/// </summary>
		GameCareerLevel CareerTile(string scene, bool first)
		{
			GameCareerLevel l = Make<GameCareerLevel>(scene);
			l.SceneName = scene;
			l.isFirstScense = first;
			l.sp_stars = new[] { C<UISprite>(l.gameObject, "s1"), C<UISprite>(l.gameObject, "s2"), C<UISprite>(l.gameObject, "s3") };
			foreach (UISprite s in l.sp_stars) s.enabled = false;
			l.lv = C<UISprite>(l.gameObject, "lv");
			l.bg = C<UISprite>(l.gameObject, "bg");
			Button(l.gameObject, "Button", l.gameObject, "btnclick_LoadLevel").AddComponent<UIButtonScale>();
			return Wake(l);
		}

		[Fact]
		public void CareerTilesFollowSavedProgressResetUnderTheNewNameAndOnlyAnOpenTileLoads()
		{
			// Saved progress: y2 passed with 2 stars, p1 not passed with 3.
			new GameCareer("y2").setgc("y2", true, 2);
			new GameCareer("p1").setgc("p1", false, 3);
			GameCareerLevel y2 = CareerTile("y2", false), y3 = CareerTile("y3", false), e1 = CareerTile("e1", true);
			Host.RunFrames(1);
			// y2 shows two stars on a green background. y3 has no record, so it is gray, with its
			// level label hidden and the button scale off. The first tile, e1, is green and saved
			// as passed.
			Assert.True(y2.sp_stars[1].enabled && !y2.sp_stars[2].enabled);
			Assert.Equal("bg_d_green", y2.bg.spriteName);
			Assert.Equal("bg_d_gray", y3.bg.spriteName);
			Assert.False(y3.lv.gameObject.activeSelf);
			Assert.False(Child(y3.gameObject, "Button").GetComponent<UIButtonScale>().enabled);
			Assert.Equal("bg_f_green", e1.bg.spriteName);
			Assert.Equal(1, new GameCareer("e1").isPass);

			// resetUI gives y3 the name p1 and saves p1 as passed with 0 stars, leaving y2's stars
			// alone.
			y3.resetUI("p1", true);
			Assert.Equal(2, new GameCareer("y2").starCount);
			Assert.Equal(1, new GameCareer("p1").isPass);
			Assert.Equal(0, new GameCareer("p1").starCount);
			Assert.Equal("bg_p_green", y3.bg.spriteName);

			GameCareerPanel panel = Make<GameCareerPanel>("panel");
			Transform[] anchors = new Transform[3], views = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				anchors[i] = Under(panel.gameObject, "anchor" + i).transform;
				anchors[i].localPosition = new Vector3(100 * (i - 1), 0, 0);
				views[i] = Under(panel.gameObject, "view" + i).transform;
			}
			panel.go_left = anchors[0]; panel.go_center = anchors[1]; panel.go_right = anchors[2];
			panel.t_left = views[0]; panel.t_center = views[1]; panel.t_right = views[2];
			panel.shamos = new GameCareerLevel[6]; panel.fudaos = new GameCareerLevel[6]; panel.balis = new GameCareerLevel[6];
			Wake(panel);
			// Waking the panel hides view0 until showView is called.
			Assert.False(views[0].gameObject.activeSelf);
			panel.showView();
			panel.clickRight();
			panel.clickLeft();
			// After the right and left clicks, view0 is in the center. A left click 1.1 s later
			// brings view1 back, and after 1 s the views sit on the anchors' positions.
			Assert.Same(views[0], panel.t_center);
			Host.RunSeconds(1.1f);
			panel.clickLeft();
			Host.RunSeconds(1f);
			Assert.Same(views[1], panel.t_center);
			Assert.Equal(anchors[1].localPosition, views[1].localPosition);
			Assert.Equal(anchors[0].localPosition, views[0].localPosition);
			// resetLock clears y2's pass and stars but keeps p1 passed.
			panel.SendMessage("resetLock");
			Assert.Equal(0, new GameCareer("y2").isPass);
			Assert.Equal(0, new GameCareer("y2").starCount);
			Assert.Equal(1, new GameCareer("p1").isPass);

			// y2 is now locked, so its button loads nothing, while the first tile, e1, goes
			// through the loading scene.
			Click(Child(y2.gameObject, "Button"));
			Host.RunFrames(1);
			Assert.Null(loaded);
			Click(Child(e1.gameObject, "Button"));
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
			Assert.Equal("e1", GlobelMember.LoadedLevel);
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
		}

		[Fact]
		public void DressingRoomMarksTheWornSuitPreviewsAndBuysOnlyWithEnoughDiamonds()
		{
			// Bodhi already wears cowboy_head before the room wakes.
			GlobelMember.player.suit.Add("cowboy_head");
			GameObject bodhi = Under(null, "Bodhi", typeof(SkinMeshSystem));
			Under(bodhi, "cowboy_head", typeof(SkinnedMeshRenderer));
			GameClothRoomManage room = Make<GameClothRoomManage>("ClothRoom");
			GameObject r = room.gameObject;
			room.PanelHead = Under(r, "PanelHead");
			room.PanelBody = Under(r, "PanelBody");
			// 13 head and 9 body items make 22 tiles; the first 13 go to the head panel.
			room.gcr_head_items = new GameClothRoomItem[13];
			room.gcr_body_items = new GameClothRoomItem[9];
			for (int i = 0; i < 22; i++)
			{
				GameClothRoomItem t = C<GameClothRoomItem>(i < 13 ? room.PanelHead : room.PanelBody, "tile" + i);
				// Every content button, body tiles included, sends btnHeadClick to the room.
				t.sp_Content = Button(t.gameObject, "content", r, "btnHeadClick").AddComponent<UISprite>();
				t.lb_Price = C<UILabel>(t.gameObject, "price");
				t.sp_Statu = C<UISprite>(t.gameObject, "statu");
				if (i < 13) room.gcr_head_items[i] = t; else room.gcr_body_items[i - 13] = t;
			}
			room.lb_coin = C<UILabel>(r, "coin");
			room.lb_diamond = C<UILabel>(r, "diamond");
			room.go_btn_buy = Under(r, "buy");
			room.go_btn_owed = Under(r, "owed");
			room.go_btn_equi = Under(r, "equi");
			room.btn_sp_head = C<UISprite>(r, "btnHead");
			room.btn_sp_body = C<UISprite>(r, "btnBody");
			Wake(room);
			Host.RunFrames(1);

			GameClothRoomItem cowboy = room.gcr_head_items[1];
			// Cowboy, head index 1, costs 60 and is locked but shown as selected because it is
			// worn; index 0 is bought and shows sprite 10.
			Assert.Equal("60", cowboy.lb_Price.text);
			Assert.Equal("lock", cowboy.sp_Statu.spriteName);
			Assert.Equal("buyed", room.gcr_head_items[0].sp_Statu.spriteName);
			Assert.Equal("11_select", cowboy.sp_Content.spriteName);
			Assert.Equal("10", room.gcr_head_items[0].sp_Content.spriteName);
			Assert.False(room.PanelBody.activeSelf);
			Assert.True(room.go_btn_equi.activeSelf);

			Click(cowboy.sp_Content.gameObject);
			Assert.Equal("Cowboy", room.curTempItemName);
			Assert.True(room.go_btn_buy.activeSelf && !room.go_btn_equi.activeSelf);
			// 59 diamonds is one short of 60, so nothing is bought. With exactly 60 the buy goes
			// through and leaves 0.
			GlobelMember.RealDiamond = 59;
			room.SendMessage("btnCenterBuyEvent");
			Assert.Equal(59, GlobelMember.RealDiamond);
			Assert.Equal("normal", room.curHead);
			GlobelMember.RealDiamond = 60;
			room.SendMessage("btnCenterBuyEvent");
			Assert.Equal(0, GlobelMember.RealDiamond);
			Assert.Equal("0", room.lb_diamond.text);
			Assert.Equal("Cowboy", room.curHead);
			Assert.Equal("buyed", cowboy.sp_Statu.spriteName);
			Assert.True(room.go_btn_equi.activeSelf && !room.go_btn_buy.activeSelf);

			// Selecting head 6 and then switching to the body panel before buying with 160 sets
			// the head to Pirate and leaves the body normal. The buy follows the last tile
			// selected, not the panel shown.
			Click(room.gcr_head_items[6].sp_Content.gameObject);
			room.SendMessage("btnBody");
			Assert.True(room.PanelBody.activeSelf && !room.PanelHead.activeSelf);
			Assert.Equal("btn_Body_select", room.btn_sp_body.spriteName);
			GlobelMember.RealDiamond = 160;
			room.SendMessage("btnCenterBuyEvent");
			Assert.Equal("Pirate", room.curHead);
			Assert.Equal("normal", room.curBody);
		}

		[Fact]
		public void SaveMeTimesOutOrCountsThreeTwoOneAfterPayingOrAPurchase()
		{
			Observer heard = new GameObject("observer").AddComponent<Observer>();
			// The observer is registered before the save-me screen exists, so it hears every post.
			NotificationCenter.DefaultCenter.AddObserver(heard, "SaveBodhiTimeOut");
			NotificationCenter.DefaultCenter.AddObserver(heard, "ReliveBodhi");
			GameSaveMe save = Make<GameSaveMe>("SaveMe");
			save.slider = C<UISlider>(save.gameObject, "slider");
			save.lb_threeCount = C<UILabel>(save.gameObject, "three");
			save.lb_diamondCount = C<UILabel>(save.gameObject, "diamonds");
			save.panel_saveme = Under(save.gameObject, "saveme");
			save.panel_lastThree = Under(save.gameObject, "lastThree");
			GameObject pay = Button(save.panel_saveme, "pay", save.gameObject, "btn_SaveMe");
			Wake(save);
			Host.RunFrames(1);
			int closed = 0;
			// The revive price comes from shop id 5, and the diamond label shows it.
			ShopMode price = GlobalManager.instance.shopController.GetShopModeByShopId(5);

			save.showView(() => closed++);
			Assert.Equal(price.currAtt + "", save.lb_diamondCount.text);
			// No close at 2.9 s, but closed by 3.2 s: the offer lasts about 3 seconds, and its
			// timeout posts only SaveBodhiTimeOut.
			Host.RunSeconds(2.9f);
			Assert.Equal(0, closed);
			Host.RunSeconds(0.3f);
			Assert.Equal(1, closed);
			Assert.Equal(new[] { "SaveBodhiTimeOut" }, heard.heard);

			PlayerInfoController info = GlobalManager.instance.playerInfoController;
			// Four more diamonds than the price, so paying leaves exactly 4.
			info.SetDiamond((int)price.currAtt + 4);
			save.showView(() => closed++);
			Click(pay);
			Assert.Equal(4, info.GetDiamond());
			Assert.True(save.panel_lastThree.activeSelf && !save.panel_saveme.activeSelf);
			// The countdown shows 3, then 2 after 1.1 s. About four seconds after the pay it
			// closes and posts ReliveBodhi, for two notifications in all.
			Assert.Equal("3", save.lb_threeCount.text);
			Host.RunSeconds(1.1f);
			Assert.Equal("2", save.lb_threeCount.text);
			Host.RunSeconds(3f);
			Assert.Equal(2, closed);
			Assert.Equal("ReliveBodhi", heard.heard[1]);
			Assert.Equal(2, heard.heard.Count);

			// A purchase success with any id also starts the countdown, giving the third close and
			// ReliveBodhi after 3.1 s.
			GlobalManager.instance.globalEventController.SendBuyIosShopSucceedEvent("any");
			Host.RunSeconds(3.1f);
			Assert.Equal(3, closed);
			Assert.Equal("ReliveBodhi", heard.heard[2]);
		}

		[Fact]
		public void ResultPanelsSwitchesTabsAndMenuTweensShowWhatTheirHandlersSay()
		{
			UIGameOver over = Make<UIGameOver>("GameOver");
			over.result_win = Under(over.gameObject, "win");
			over.result_lose = Under(over.gameObject, "lose");
			over.result_less = Under(over.gameObject, "less");
			// Endless shows only the less panel.
			Wake(over).showView(gameOverType.endless, null);
			Assert.True(over.result_less.activeSelf && !over.result_win.activeSelf && !over.result_lose.activeSelf);
			over.showView(gameOverType.lose, null);
			// showView with hide leaves lose shown, while manageResult with hide turns it off.
			over.showView(gameOverType.hide, null);
			Assert.True(over.result_lose.activeSelf && !over.result_less.activeSelf);
			over.manageResult(gameOverType.hide);
			Assert.False(over.result_lose.activeSelf);

			Vector3 left = new Vector3(-1, 0, 0);
			MNOnOffBtn sw = Make<MNOnOffBtn>("switch");
			sw.t_btn = Under(sw.gameObject, "knob").transform;
			sw.t_onPos = Under(sw.gameObject, "on").transform;
			sw.t_onPos.localPosition = Vector3.right;
			sw.t_offPos = Under(sw.gameObject, "off").transform;
			sw.t_offPos.localPosition = left;
			Wake(sw);
			Host.RunFrames(1);
			Assert.Equal(left, sw.t_btn.localPosition);
			// Two ChangeValue(true) calls move the knob to on while _isOn stays false. A
			// ChangeValue(false) right after has no effect; once 0.4 s have passed, it moves the
			// knob back to off.
			sw.ChangeValue(true);
			sw.ChangeValue(true);
			Assert.Equal(Vector3.right, sw.t_btn.localPosition);
			Assert.False(sw._isOn);
			sw.ChangeValue(false);
			Assert.Equal(Vector3.right, sw.t_btn.localPosition);
			Host.RunSeconds(0.4f);
			sw.ChangeValue(false);
			Assert.Equal(left, sw.t_btn.localPosition);
			// setValue(true) moves the knob to on at once, and btn_click then turns it back to
			// off.
			sw.setValue(true);
			Assert.Equal(Vector3.right, sw.t_btn.localPosition);
			sw.SendMessage("btn_click");
			Assert.Equal(left, sw.t_btn.localPosition);

			DressingRoomUI dress = Make<DressingRoomUI>("dress");
			dress.headButtonList = Under(dress.gameObject, "heads");
			dress.bodyButtonList = Under(dress.gameObject, "bodies");
			// The body button shows only the bodies list, and the head button switches back.
			Wake(dress).OnButtonBodyClick();
			Assert.True(dress.bodyButtonList.activeSelf && !dress.headButtonList.activeSelf);
			dress.OnButtonHeadClick();
			Assert.True(dress.headButtonList.activeSelf && !dress.bodyButtonList.activeSelf);

			StartMenuView start = Make<StartMenuView>("start");
			start.endlessBtn = Under(start.gameObject, "endless");
			start.careerBtn = Under(start.gameObject, "career");
			start.shopBtn = Under(start.gameObject, "shop");
			Wake(start);
			// After 3.1 s the buttons rest at their spots. hide then moves endless to x = -1000
			// while career stays at (179,192,0).
			Host.RunSeconds(3.1f);
			Assert.Equal(new Vector3(179, 82, 0), start.shopBtn.transform.localPosition);
			Assert.Equal(new Vector3(179, 307, 0), start.endlessBtn.transform.localPosition);
			start.hide();
			Host.RunSeconds(1.1f);
			Assert.Equal(new Vector3(-1000, 0, 0), start.endlessBtn.transform.localPosition);
			Assert.Equal(new Vector3(179, 192, 0), start.careerBtn.transform.localPosition);

			// Six EquipmentControl objects are made and run for a frame, after which SaveMe
			// equipment reports level 5.
			for (int i = 0; i < 6; i++) Under(null, "equipment" + i, typeof(EquipmentControl));
			Host.RunFrames(1);
			Assert.Equal(5, FactoryEquipment.getEqui(TypeEquipment.SaveMe).getLV());
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void OldMenuHandlersLoadTheirScenesAndTheEndlessCardShortensNamesAndLoadsItsHead()
		{
			// The server is started before the card, whose head images are fetched from it.
			StartServer();
			GameOver_Endless_card card = Make<GameOver_Endless_card>("card");
			card.lb_name = C<UILabel>(card.gameObject, "name");
			card.lb_distance = C<UILabel>(card.gameObject, "distance");
			card.texture_Head = C<UITexture>(card.gameObject, "head");
			// Runner is cut to Runn., the distance gets an M suffix, and a head texture is set
			// even though no address is given.
			Wake(card).showView("Runner", 321);
			Assert.Equal("Runn.", card.lb_name.text);
			Assert.Equal("321M", card.lb_distance.text);
			Assert.NotNull(card.texture_Head.mainTexture);
			card.texture_Head.mainTexture = null;
			// Bob, at three letters, stays whole. The head image for the given address arrives
			// asynchronously, hence Await after the texture is cleared.
			card.showView("Bob", 7, "m", "http://images.example/avatar/1");
			Assert.Equal("Bob", card.lb_name.text);
			Assert.True(Await(() => card.texture_Head.mainTexture != null));

			MenuStart menu = Make<MenuStart>("menu");
			menu.ala = Under(null, "alartView");
			menu.ala.SetActive(false);
			menu.loginView = Under(null, "loginView");
			menu.loginView.SetActive(false);
			Wake(menu);
			// Offline, multiEnter shows the alert and AlartOK hides it; online, it shows the login
			// view.
			GlobelMember.theNetWork = NetworkState.offNet;
			menu.SendMessage("multiEnter");
			Assert.True(menu.ala.activeSelf && !menu.loginView.activeSelf);
			menu.SendMessage("AlartOK");
			Assert.False(menu.ala.activeSelf);
			GlobelMember.theNetWork = NetworkState.onNet;
			menu.SendMessage("multiEnter");
			Assert.True(menu.loginView.activeSelf);
			menu.SendMessage("ScoreBoard");
			Host.RunFrames(1);
			Assert.Equal("ScoreScene", loaded);

			BackMethod back = Under(null, "back", typeof(BackMethod)).GetComponent<BackMethod>();
			// loaded is reset, so a missing load shows up as null.
			loaded = null;
			back.SendMessage("backToScene");
			Host.RunFrames(1);
			Assert.Equal("MainMenu", loaded);
			// A second, fresh BackMethod loads nothing on backToScene, while GotoGame on it loads
			// LoadingScene.
			back = Under(null, "back", typeof(BackMethod)).GetComponent<BackMethod>();
			loaded = null;
			back.SendMessage("backToScene");
			Host.RunFrames(1);
			Assert.Null(loaded);
			back.SendMessage("GotoGame");
			Host.RunFrames(1);
			Assert.Equal("LoadingScene", loaded);
		}
	}
}
