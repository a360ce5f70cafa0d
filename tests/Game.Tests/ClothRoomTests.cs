/*
 * Drives the dressing room through the test's own scene building. Open makes the menu's camera and
 * the dressed runner, runs a frame so they start, then loads and shows the room prefab and lets a
 * second pass. Item, Tap and TapItem find controls by path under the room and run two frames after
 * each click. Worn reads the player's suit as one string. Each test sets coins or diamonds first,
 * then checks the wallet, the saved ownership and the room's labels and sprites.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The dressing room (J12). The test makes the main menu's scene objects that it finds (the camera with
	/// its music and GameStartMenuControl, left unstarted; Bodhi with his two default parts and tail bone) and
	/// does GameStartMenuControl's part of opening it: load the view into UIContain_2D and show it.
	/// </summary>
	public class ClothRoomTests : GameTest
	{
		GameObject room;
		DressingRoomAction bodhi;

		static PlayerInfoController Info { get { return GlobalManager.instance.playerInfoController; } }

		void Open()
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			// Left disabled, the menu control never gets Start from the frame loop, which only
			// starts enabled behaviours, so it opens nothing itself and the test opens the room in
			// its place.
			cam.AddComponent<GameStartMenuControl>().enabled = false;

			GameObject b = new GameObject("Bodhi");
			b.AddComponent<Animation>();
			new GameObject("normal_head").AddComponent<SkinnedMeshRenderer>().transform.parent = b.transform;
			new GameObject("normal_body").AddComponent<SkinnedMeshRenderer>().transform.parent = b.transform;
			// Each new bone is parented to the last one, so the chain nests as Bip005, then Bip005
			// Pelvis, then Bip005 Tail, under Bodhi.
			Transform bone = b.transform;
			foreach (string name in new[] { "Bip005", "Bip005 Pelvis", "Bip005 Tail" })
			{
				Transform t = new GameObject(name).transform;
				t.parent = bone;
				bone = t;
			}
			b.AddComponent<SkinMeshSystem>();
			bodhi = b.AddComponent<DressingRoomAction>();
			// One frame starts the camera's and Bodhi's components before the room is loaded.
			Host.RunFrames(1);

			GameObject ui = new GameObject("UIContain_2D");
			ClothRoomView view = AlnotixTools.loadPrefab("alnotix/Prefab_ClothRoom", ui).GetComponent<ClothRoomView>();
			view.show();
			Host.RunSeconds(1f);
			room = view.gameObject;
		}

		GameObject Item(string list, int i)
		{
			// For example, Item("head", 1) is the second entry under left/head/grid.
			return Child(room, "left/" + list + "/grid").transform.GetChild(i).gameObject;
		}

		void Tap(string path)
		{
			Click(Child(room, path));
			// Two frames after each tap give the button's handler, and whatever it sets off, time
			// to land before the checks.
			Host.RunFrames(2);
		}

		void TapItem(string list, int i)
		{
			Click(Child(Item(list, i), "btn"));
			Host.RunFrames(2);
		}

		/// <summary>
		/// The worn suit as one comma-joined string; nothing worn gives "", as the test that picks
		/// body entry 0 expects.
		/// </summary>
		static string Worn { get { return string.Join(",", GlobelMember.player.suit); } }

		bool Shown(string path)
		{
			// activeSelf is the object's own flag, so a child hidden only through its parent still
			// counts as shown.
			return Child(room, path).activeSelf;
		}

		[Fact]
		public void J12_ATapPreviewsAnOutfitAndBuyingItWithCoinsWearsIt()
		{
			// With 2500 coins, buying the 2000-coin head at entry 1 leaves 2500 - 2000 = 500,
			// which both the wallet and the coin label show.
			Info.SetCoin(2500);
			Open();
			Assert.Equal(3, Child(room, "left/head/grid").transform.childCount);
			Assert.True(Shown("right/equipped"));
			Assert.Equal("lockedSign", Child(Item("head", 1), "buyState").GetComponent<UISprite>().spriteName);

			TapItem("head", 1);
			Assert.Equal("cowboy_head", Worn);
			Assert.True(Shown("right/buyBtn"));
			Assert.Equal("2000", Child(room, "right/buyBtn/needNum").GetComponent<UILabel>().text);
			Assert.Equal("coinSignBig", Child(room, "right/buyBtn/payMode").GetComponent<UISprite>().spriteName);

			Tap("right/buyBtn");

			Assert.Equal(500, Info.GetCoin());
			Assert.Equal(1, Info.GetPlayerInfo().shop_22);
			Assert.Equal(22, Info.GetShop_Head_Id());
			Assert.True(Shown("right/equipped"));
			Assert.False(Shown("right/buyBtn"));
			Assert.Equal("500", Child(room, "coinPanel/coin").GetComponent<UILabel>().text);
			Assert.Equal("buyedSign", Child(Item("head", 1), "buyState").GetComponent<UISprite>().spriteName);
		}

		[Fact]
		public void J12_TheBodyListBuysWithDiamondsAndAnOwnedOutfitIsEquippedByItsButton()
		{
			// Exactly 30 diamonds pay for the 30-diamond body at entry 2, leaving 0.
			Info.SetDiamond(30);
			Open();
			Tap("left/bodyBtn");
			Assert.Equal(3, Child(room, "left/body/grid").transform.childCount);

			TapItem("body", 2);
			Assert.Equal("samurai_body", Worn);
			Assert.Equal("30", Child(room, "right/buyBtn/needNum").GetComponent<UILabel>().text);
			Assert.Equal("diamondSignBig", Child(room, "right/buyBtn/payMode").GetComponent<UISprite>().spriteName);
			Tap("right/buyBtn");
			Assert.Equal(0, Info.GetDiamond());
			Assert.Equal(33, Info.GetShop_Boby_Id());

			TapItem("body", 0);
			Assert.Equal("", Worn);
			Assert.True(Shown("right/owedBtn"));
			Assert.Equal("Equip", Child(room, "right/owedBtn/txt").GetComponent<UILabel>().text);
			Tap("right/owedBtn");
			Assert.Equal(31, Info.GetShop_Boby_Id());
			Assert.True(Shown("right/equipped"));
		}

		[Fact]
		public void J12_TooFewDiamondsOffersTheBankAndBackPutsTheWornOutfitBackOn()
		{
			// 2000 coins buy the cowboy head exactly, and the pirate head at entry 2 then can't be
			// paid for: its ownership flag and the worn head id stay as they were, and the dialog
			// offers the bank.
			Info.SetCoin(2000);
			Open();
			TapItem("head", 1);
			Tap("right/buyBtn");
			Assert.Equal("cowboy_head", Worn);

			TapItem("head", 2);
			Assert.Equal("pirate_head", Worn);
			Tap("right/buyBtn");
			Assert.Equal(0, Info.GetPlayerInfo().shop_23);
			Assert.Equal(22, Info.GetShop_Head_Id());
			GameObject dialog = Child(room.transform.parent.gameObject, "Prefab_Dialog_TwoButton(Clone)");
			Assert.Equal("Not enough diamonds. Go to the bank?", Child(dialog, "Anchor center/offset/content").GetComponent<UILabel>().text);
			Click(Child(dialog, "Anchor center/offset/noBtn"));
			Host.RunFrames(2);
			Assert.True(dialog == null);

			Tap("right/backBtn");

			Assert.Equal("cowboy_head", Worn);
		}

		[Fact]
		public void J12_ASelectedOutfitStaysHighlightedWhenTheCoinsChange()
		{
			Open();
			TapItem("head", 1);
			// Changing the coins after the tap must not clear the selected entry's UnClick flag.
			Info.SetCoin(10);
			Assert.True(Child(Item("head", 1), "btn").GetComponent<UIImageButton>().UnClick);

			Tap("left/bodyBtn");
			TapItem("body", 2);
			Info.SetDiamond(5);
			Assert.True(Child(Item("body", 2), "btn").GetComponent<UIImageButton>().UnClick);
		}

		[Fact]
		public void J12_TheDanceButtonStartsAndStopsBodhisDanceAndItsSprite()
		{
			Open();
			UISprite sprite = Child(room, "right/stopBtn/sp").GetComponent<UISprite>();

			Tap("right/stopBtn");
			Assert.True(bodhi.animation.IsPlaying("dance"));
			Assert.Equal("caidan2", sprite.spriteName);
			Tap("right/stopBtn");
			Assert.True(bodhi.animation.IsPlaying("idle"));
			Assert.Equal("caidan1", sprite.spriteName);

			// A third tap starts the dance again; 1.2 seconds later it has ended by itself and the
			// sprite is back to caidan1.
			Tap("right/stopBtn");
			Host.RunSeconds(1.2f);
			Assert.False(bodhi.animation.IsPlaying("dance"));
			Assert.Equal("caidan1", sprite.spriteName);
		}
	}
}
