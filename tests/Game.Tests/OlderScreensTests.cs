using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J21: the older menu, level grid, career tiles, shop, dressing room, save-me and result screens.</summary>
	public class OlderScreensTests : GameTest
	{
		string loaded;

		public OlderScreensTests() { Host.LevelLoaded += Loaded; }
		public override void Dispose() { Host.LevelLoaded -= Loaded; base.Dispose(); }
		void Loaded(string level) { loaded = level; }

		internal static GameObject Under(GameObject parent, string name, params Type[] types)
		{
			GameObject go = new GameObject(name, types);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		internal static GameObject Button(GameObject parent, string name, GameObject target, string handler)
		{
			UIButtonMessage m = Under(parent, name, typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
			m.target = target;
			m.functionName = handler;
			return m.gameObject;
		}

		static T C<T>(GameObject parent, string name) where T : Component { return Under(parent, name, typeof(T)).GetComponent<T>(); }

		internal class Observer : MonoBehaviour
		{
			public List<string> heard = new List<string>();
			void SaveBodhiTimeOut() { heard.Add("SaveBodhiTimeOut"); }
			void ReliveBodhi() { heard.Add("ReliveBodhi"); }
		}

		/// <summary>The old shop with one upgrade row; its buy button sends btnBuyEvent.</summary>
		static GameShopUIManage Shop()
		{
			GameShopUIManage shop = Make<GameShopUIManage>("UIShop");
			GameObject s = shop.gameObject;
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
			item.go_buy = Button(item.gameObject, "buy", s, "btnBuyEvent");
			shop.shopItems = new[] { item };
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
			menu.career_P_sky.transform.position = new Vector3(0, 50, -10);
			menu.go_level = Under(null, "level");
			menu.go_level.SetActive(false);
			menu.go_setting = Under(null, "setting");
			menu.dressingRoom = Under(null, "dressingRoom");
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
			Assert.False(back.enabled);
			Assert.False(shop.offset.activeSelf);

			Click(career);
			Host.RunSeconds(0.7f);
			Assert.True(menu.go_level.activeSelf);
			Assert.False(menu.go_setting.activeSelf);
			Host.RunSeconds(1.2f);
			Assert.True(back.enabled);
			Assert.True(Vector3.Distance(menu.transform.position, menu.career_P_sky.transform.position) < 0.5f);

			Click(Child(buttons.gameObject, "4_SHOP"));
			Host.RunSeconds(1.2f);
			Assert.True(shop.offset.activeSelf);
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
			Assert.True(menu.transform.position.magnitude < 0.5f);
			Click(Child(buttons.gameObject, "1_ENDLESS"));
			Host.RunFrames(1);
			Assert.Equal("MainGame3D", loaded);
		}

		[Fact]
		public void ShopUpgradeStopsAtTooFewCoinsAndAtFullLevelAndABankPackPaysItsOwnCurrency()
		{
			GameShopUIManage shop = Shop();
			shop.show();
			GameShopUIItem item = shop.shopItems[0];
			GlobelMember.ReallCoin = 999;
			Click(item.go_buy);
			Assert.Equal(999, GlobelMember.ReallCoin);
			Assert.Equal(0, item.curLv);

			GlobelMember.ReallCoin = 60000;
			for (int i = 0; i < 6; i++) Click(item.go_buy);
			Assert.Equal(60000 - 51000, GlobelMember.ReallCoin);
			Assert.Equal(5, item.curLv);
			Assert.False(item.go_buy.activeSelf);

			GameShopUIItem_bank coins = C<GameShopUIItem_bank>(shop.go_bank, "coins"), gems = C<GameShopUIItem_bank>(shop.go_bank, "gems");
			coins.sellCoin = 6000; coins.iap_id = "c1";
			gems.sellDiamond = 50; gems.iap_id = "d1";
			shop.shopItems_bank = new[] { coins, gems };
			shop.SendMessage("afterIAPEvent", "d1");
			shop.SendMessage("afterIAPEvent", "nope");
			Assert.Equal(9000, GlobelMember.ReallCoin);
			Assert.Equal(1050, GlobelMember.RealDiamond);
			Assert.Equal("1050", shop.lb_diamond.text);

			shop.SendMessage("btn_bank");
			Assert.Equal(Vector3.zero, shop.go_bank.transform.localPosition);
			Assert.Equal(new Vector3(-1000, 0, 0), shop.go_upgrades.transform.localPosition);
			Assert.True(shop.go_top_sp[1].activeSelf);
		}

		/// <summary>Item template for the level grid and the world choice.</summary>
		static GameObject Tile(string name, Type script, string handler, params string[] sprites)
		{
			GameObject t = Under(null, name, script, typeof(UIPanel), typeof(BoxCollider), typeof(UIButtonMessage));
			t.GetComponent<UIButtonMessage>().functionName = handler;
			foreach (string s in sprites) C<UISprite>(t, s);
			return t;
		}

		[Fact]
		public void LevelGridShowsLocksAndStarsPerWorldAndLoadsAnUnlockedLevel()
		{
			GlobelMember.IsWin = true;
			GlobelMember.PassLevel = 2;
			GlobelMember.LevelMark[0] = 3;
			GlobelMember.LevelMark[1] = 1;
			GlobelMember.LevelMark[6] = 2;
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
			Assert.Equal(6, grid.childCount);
			Assert.False(grid.GetChild(0).collider.enabled);

			levels.LevelItemShow();
			worlds.SceneItemShow();
			Func<int, string, UISprite> sprite = (i, n) => grid.GetChild(i).Find(n).GetComponent<UISprite>();
			Assert.Equal("1_r", sprite(0, "number").spriteName);
			Assert.True(sprite(0, "star_M").enabled);
			Assert.Equal("2_r", sprite(1, "number").spriteName);
			Assert.True(sprite(1, "star_L").enabled && !sprite(1, "star_R").enabled);
			Assert.Equal("3_b", sprite(2, "number").spriteName);
			Assert.False(grid.GetChild(2).collider.enabled);
			Assert.Equal("Desert", GameObject.Find("1Desert").transform.Find("icon").GetComponent<UISprite>().spriteName);
			Assert.Equal(80f, GameObject.Find("1Desert").transform.localScale.x);

			Click(GameObject.Find("2Easter"));
			Assert.Equal(80f, GameObject.Find("2Easter").transform.localScale.x);
			Assert.Equal(50f, GameObject.Find("1Desert").transform.localScale.x);
			Assert.Equal("1_b", sprite(0, "number").spriteName);
			Assert.True(sprite(0, "star_R").enabled && !sprite(0, "star_M").enabled);
			Click(grid.GetChild(0).gameObject);
			Host.RunFrames(1);
			Assert.Null(loaded);

			Click(GameObject.Find("1Desert"));
			Click(grid.GetChild(1).gameObject);
			Host.RunFrames(1);
			Assert.Equal("y2", GlobelMember.LoadedLevel);
			Assert.Equal("MainGame3D", loaded);
		}
	}
}
