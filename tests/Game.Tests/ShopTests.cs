/*
 * Drives the shop view through its upgrades and bank tabs and the store's callbacks, checking
 * coins, diamonds, levels and labels after each click. OpenShop loads the prefab into a fresh
 * UIContain_2D root and lets it open; Row and Text then reach rows and labels by hierarchy path.
 * Purchases read and write the shared PlayerInfoController, so each test sets its balance before
 * opening the shop. The store tests first wake the phone-callback receiver so the store's answers
 * have somewhere to land.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shop's upgrades and bank tabs (J10, J11) and the store's answers (J19). The test does the main
	/// menu's part of opening the shop: GameStartMenuControl loads the view into UIContain_2D and shows it.
	/// </summary>
	public class ShopTests : GameTest
	{
		/// <summary>
		/// Root that the shop and any dialog it opens are parented to; the bank-dialog test finds
		/// its dialog under it.
		/// </summary>
		GameObject ui;

		static PlayerInfoController Info { get { return GlobalManager.instance.playerInfoController; } }

		GameObject OpenShop(int payMode)
		{
			ui = new GameObject("UIContain_2D");
			ShopView shop = AlnotixTools.loadPrefab("alnotix/Prefab_GameShop", ui).GetComponent<ShopView>();
			shop.show(payMode);
			// Lets the shop's opening run for 1.5 seconds before any row is read or clicked.
			Host.RunSeconds(1.5f);
			return shop.gameObject;
		}

		static GameObject Row(GameObject shop, string list, int i)
		{
			// Rows are the children of the tab's grid in display order, so index 0 is the first
			// entry shown.
			return Child(shop, "flash/" + list + "/grid").transform.GetChild(i).gameObject;
		}

		static string Text(GameObject root, string path)
		{
			return Child(root, path).GetComponent<UILabel>().text;
		}

		/// <summary>The scene's receiver of the phone's callbacks.</summary>
		static void Door()
		{
			Wake(Make<IOSDoor>("_IOSDoor"));
		}

		[Fact]
		public void J10_BuyingTheNextUpgradeLevelCostsItsCoinsAndRaisesTheLevel()
		{
			Info.SetCoin(5000);
			GameObject shop = OpenShop(0);
			Assert.Equal(4, Child(shop, "flash/upgradesPanel/grid").transform.childCount);
			GameObject magnet = Row(shop, "upgradesPanel", 0);
			Assert.Equal("Magnet: pulls in the coins for longer.", Text(magnet, "dec"));
			Assert.Equal("1000", Text(magnet, "btn/needCoin"));

			Click(Child(magnet, "btn"));
			Host.RunFrames(2);

			// 5000 coins minus the 1000 price leaves 4000. The row then shows the next level's
			// price of 1500, and the slider has moved one step, to 0.2.
			Assert.Equal(4000, Info.GetCoin());
			Assert.Equal(1, Info.GetPlayerInfo().shop_1);
			Assert.Equal("4000", Text(shop, "flash/coin"));
			Assert.Equal("1500", Text(magnet, "btn/needCoin"));
			Assert.Equal(0.2f, Child(magnet, "process").GetComponent<UISlider>().sliderValue, 3);
		}

		[Fact]
		public void J10_TooFewCoinsOffersTheBankThroughTheTwoButtonDialog()
		{
			Info.SetCoin(999);
			GameObject shop = OpenShop(0);

			Click(Child(Row(shop, "upgradesPanel", 0), "btn"));
			Host.RunFrames(1);

			// At 999 coins, one short of the 1000 price, nothing is charged and the upgrade stays
			// at level 0. The bank grid is still empty because that tab has not been filled yet.
			Assert.Equal(999, Info.GetCoin());
			Assert.Equal(0, Info.GetPlayerInfo().shop_1);
			GameObject dialog = Child(ui, "Prefab_Dialog_TwoButton(Clone)");
			Assert.Equal("Not enough coins. Go to the bank?", Text(dialog, "Anchor center/offset/content"));
			Assert.Equal("Yes", Text(dialog, "Anchor center/offset/yesBtn/label"));
			Assert.Equal(0, Child(shop, "flash/bankPanel/grid").transform.childCount);

			Click(Child(dialog, "Anchor center/offset/yesBtn"));
			Host.RunFrames(10);

			Assert.True(dialog == null);
			// Yes closes the dialog and switches to the bank tab, which fills in its four packs.
			Assert.Equal(4, Child(shop, "flash/bankPanel/grid").transform.childCount);
			Assert.Equal("A handful of coins", Text(Row(shop, "bankPanel", 0), "dec"));
		}

		/// <summary>Item 3 lowers the Save Me price (item 5) by one diamond a level, down to one; the top level hides the buy button.</summary>
		[Fact]
		public void J10_LuckySaveLowersTheSaveMePriceOnceALevelAndStopsAtItsTopLevel()
		{
			ShopController shopController = GlobalManager.instance.shopController;
			Assert.Equal(3f, shopController.GetShopModeByShopId(5).currAtt);
			Info.SetCoin(5000);
			GameObject shop = OpenShop(0);
			GameObject lucky = Row(shop, "upgradesPanel", 2);
			Assert.Equal("2000", Text(lucky, "btn/needCoin"));

			// First level: 5000 - 2000 = 3000 coins, and the Save Me price drops from 3 diamonds
			// to 2.
			Click(Child(lucky, "btn"));
			Host.RunFrames(2);
			Assert.Equal(3000, Info.GetCoin());
			Assert.Equal(2f, shopController.GetShopModeByShopId(5).currAtt);
			Assert.True(Child(lucky, "btn").activeSelf);

			// The second level costs the remaining 3000 coins and takes the price to 1. It is the
			// top level, so the button gives way to the max sign and a full slider.
			Click(Child(lucky, "btn"));
			Host.RunFrames(2);
			Assert.Equal(0, Info.GetCoin());
			Assert.Equal(2, Info.GetPlayerInfo().shop_3);
			Assert.Equal(1f, shopController.GetShopModeByShopId(5).currAtt);
			Assert.False(Child(lucky, "btn").activeSelf);
			Assert.True(Child(lucky, "maxSign").activeSelf);
			Assert.Equal(1f, Child(lucky, "process").GetComponent<UISlider>().sliderValue);
		}

		[Fact]
		public void J11_ACoinPackPaidWithDiamondsMovesTheAmounts()
		{
			Info.SetDiamond(25);
			// Pay mode 3 opens the bank tab directly.
			GameObject shop = OpenShop(3);
			GameObject pack = Row(shop, "bankPanel", 0);
			Assert.Equal("1000", Text(pack, "num"));
			Assert.Equal("10 diamonds", Text(pack, "btn/txt"));

			Click(Child(pack, "btn"));
			Host.RunFrames(2);

			// 25 - 10 = 15 diamonds and 0 + 1000 coins, with both header labels refreshed.
			Assert.Equal(15, Info.GetDiamond());
			Assert.Equal(1000, Info.GetCoin());
			Assert.Equal("1000", Text(shop, "flash/coin"));
			Assert.Equal("15", Text(shop, "flash/diamond"));
		}

		[Fact]
		public void J11_ADiamondPackPaidWithCoinsMovesTheAmountsAndAPackBeyondTheDiamondsMovesNothing()
		{
			Info.SetCoin(5000);
			GameObject shop = OpenShop(3);

			// Row 3 trades all 5000 coins for 5 diamonds. Row 1 then finds no coins left and
			// changes neither balance.
			Click(Child(Row(shop, "bankPanel", 3), "btn"));
			Host.RunFrames(2);
			Assert.Equal(0, Info.GetCoin());
			Assert.Equal(5, Info.GetDiamond());

			Click(Child(Row(shop, "bankPanel", 1), "btn"));
			Host.RunFrames(2);
			Assert.Equal(0, Info.GetCoin());
			Assert.Equal(5, Info.GetDiamond());
		}

		[Fact]
		public void J11_ARealMoneyPackGoesToTheStoreAndStaysUnpaid()
		{
			Door();
			string lost = null;
			GlobalManager.instance.globalEventController.BuyIosShopLoseEvent += id => lost = id;
			GameObject shop = OpenShop(3);
			GameObject pack = Row(shop, "bankPanel", 2);
			Assert.Equal("$0.99", Text(pack, "btn/txt"));

			Click(Child(pack, "btn"));
			Host.RunFrames(3);

			// The click only hands the product to the store; the lose event fires, and neither
			// diamonds nor the shop_11 count are credited.
			Assert.Equal(new[] { "com.bodhirun.diamond1" }, Android.Activity.Purchases);
			Assert.Equal("com.bodhirun.diamond1", lost);
			Assert.Equal(0, Info.GetDiamond());
			Assert.Equal(0, Info.GetPlayerInfo().shop_11);
		}

		[Fact]
		public void J19_ACompletedPurchaseCreditsItsPackAndRaisesTheSuccessEvent()
		{
			Door();
			string paid = null;
			GlobalManager.instance.globalEventController.BuyIosShopSucceedEvent += id => paid = id;

			// A paid answer from the store, with no shop open, still credits the pack's 50
			// diamonds and raises the success event.
			Android.Activity.AnswerPaid("com.bodhirun.diamond1");
			Host.RunFrames(2);

			Assert.Equal("com.bodhirun.diamond1", paid);
			Assert.Equal(50, Info.GetDiamond());
			Assert.Equal(0, Info.GetCoin());
		}
	}
}
