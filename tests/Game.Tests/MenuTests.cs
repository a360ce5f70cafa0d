/*
 * Builds the MainMenu scene in code and tests the main menu, the career map and the loading
 * screen. MainMenu loads the level and creates Bodhi, the UI root with its start-menu panel and
 * buttons, and the camera carrying music, Escape handling and GameStartMenuControl. All three
 * start inactive; the optional hook then lets a test set values, and activating them together
 * wakes every script with its references already in place. MenuTests keeps the last loaded level
 * name through Host.LevelLoaded, so a test can tell whether a click started a load, and unhooks in
 * Dispose. Most assertions compare camera distances, active flags and label text after running
 * frames or seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The MainMenu scene's part, for the menu, settings and about tests.</summary>
	public abstract class MenuScene : GameTest
	{
		/// <summary>What the MainMenu scene holds: Bodhi, the menu camera with its anchors, and the UI root with the start-menu panel.</summary>
		protected class Menu
		{
			/// <summary>
			/// References to the scene objects, kept for assertions; home and sky are the camera
			/// targets used by the distance checks.
			/// </summary>
			public GameObject root, bodhi, sky, home, career, endless, back, settings, about, leftTop;
			public GameStartMenuControl mc;
			public GameStarMenuUI ui;
			public BGAControler music;
			public GameCareerHolographicControl sphere;
		}

		/// <summary>
		/// Puts a UILabel on a new object named name under parent and returns the label; the
		/// buttons get their text this way.
		/// </summary>
		protected static UILabel Label(string name, GameObject parent)
		{
			return Kid(parent, name).AddComponent<UILabel>();
		}

		/// <param name="scene">values the scene sets on its objects before they wake</param>
		protected static Menu MainMenu(System.Action<Menu> scene = null)
		{
			// Loads the level and runs a frame before anything below is built.
			Application.LoadLevel("MainMenu");
			Host.RunFrames(1);
			Menu m = new Menu();
			m.bodhi = new GameObject("Bodhi");
			// Kept inactive until every reference is set, because Unity runs Awake on its scripts
			// only once the object becomes active.
			m.bodhi.SetActive(false);
			Kid(m.bodhi, "normal_head").AddComponent<SkinnedMeshRenderer>();
			Kid(m.bodhi, "normal_body").AddComponent<SkinnedMeshRenderer>();
			// Builds the bone path Bip005/Bip005 Pelvis/Bip005 Tail one level at a time.
			Kid(Kid(Kid(m.bodhi, "Bip005"), "Bip005 Pelvis"), "Bip005 Tail");
			m.bodhi.AddComponent<Animation>();
			m.bodhi.AddComponent<SkinMeshSystem>();
			m.bodhi.AddComponent<TouchView>();
			m.bodhi.AddComponent<DressingRoomAction>();
			m.bodhi.AddComponent<BodhiEnterPortal>();

			m.root = new GameObject("UI Root");
			m.root.SetActive(false);
			GameObject panel = Kid(m.root, "Panel  Start Menu new");
			m.ui = panel.AddComponent<GameStarMenuUI>();
			GameObject leftBm = Kid(panel, "Anchor  left  bm");
			m.leftTop = Kid(panel, "Anchor  left  top");
			Kid(panel, "Anchor  right bm");
			GameObject rightTop = Kid(panel, "Prefab_StartMenu_RightTop");
			m.career = Button(leftBm, "career", panel, "click_Career");
			m.endless = Button(leftBm, "endless", panel, "click_EndLess");
			GameObject shop = Button(leftBm, "shop", panel, "click_Shop");
			m.back = Button(leftBm, "back", panel, "click_Back");
			m.settings = Button(m.leftTop, "settings", panel, "OnSetBtn");
			m.about = Button(m.leftTop, "about", panel, "OnProducterBtn");
			// Only career, endless and shop count as menu buttons; back is held apart as
			// go_btnBack.
			m.ui.go_btnMenu = new List<GameObject> { m.career, m.endless, shop };
			m.ui.go_btnBack = m.back;
			m.ui.careerTxt = Label("careerTxt", m.career);
			m.ui.endlessTxt = Label("endlessTxt", m.endless);
			m.ui.shopTxt = Label("shopTxt", shop);
			m.ui.lb_tip = Label("tip", rightTop);
			m.ui.panelLeftTop = m.leftTop;
			m.ui.panelRightTop = rightTop;
			m.ui.panelHead = Kid(rightTop, "head");
			m.ui.panelLogin = Kid(rightTop, "login");
			m.ui.go_hand = Kid(rightTop, "hand");
			GameStartMenuMovePanel move = Kid(rightTop, "move").AddComponent<GameStartMenuMovePanel>();
			move.btn_facebook = Button(move.gameObject, "facebook", panel, "BtnFacebookLogin");
			move.btn_weibo = Button(move.gameObject, "weibo", panel, "BtnWeiBoLogin");
			move.btn_logout = Button(move.gameObject, "logout", panel, "Btn_Logout");
			m.ui.panelMove = move.gameObject;
			GameObject contain = Kid(m.root, "UIContain_2D");

			GameObject camera = new GameObject("Camera");
			camera.SetActive(false);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioSource>();
			m.music = camera.AddComponent<BGAControler>();
			camera.AddComponent<EscapeKeyController>();
			m.mc = camera.AddComponent<GameStartMenuControl>();
			m.ui.mc = m.mc;
			m.mc.gameStarMenuUI = m.ui;
			m.mc.UIContain_2D = contain;
			// Home at (0,5,-20) and sky at (0,60,0) are root objects; the camera moves between
			// them and the tests measure its distance to each.
			m.home = m.mc.chuansong_P = Kid(null, "chuansong_P");
			m.home.transform.position = new Vector3(0, 5, -20);
			m.sky = m.mc.career_P_sky = Kid(null, "career_P_sky");
			m.sky.transform.position = new Vector3(0, 60, 0);
			// One object serves as the show, cloth and shop-cloth anchor.
			m.mc.show_P = m.mc.cloth_P = m.mc.cloth_P_shop = Kid(null, "shop_P");
			m.sphere = m.mc.hc = Kid(null, "SphereControl").AddComponent<GameCareerHolographicControl>();

			// The hook runs while everything is still inactive, so whatever it sets is in place
			// before any Awake.
			if (scene != null) scene(m);
			m.bodhi.SetActive(true);
			m.root.SetActive(true);
			camera.SetActive(true);
			// One frame after activation lets the first Start and Update run before the menu is
			// returned.
			Host.RunFrames(1);
			return m;
		}

		protected static float Distance(GameObject a, GameObject b)
		{
			return Vector3.Distance(a.transform.position, b.transform.position);
		}

		/// <summary>
		/// Transform.Find returns null for a missing path, so tests use this to check that an
		/// object is absent.
		/// </summary>
		protected static Transform Find(GameObject root, string path)
		{
			return root.transform.Find(path);
		}

		/// <summary>
		/// Runs two frames after the key press, so its effects are visible before the next
		/// assertion.
		/// </summary>
		protected static void Escape()
		{
			Host.PressKey(KeyCode.Escape);
			Host.RunFrames(2);
		}
	}

	/// <summary>J2 main menu, J3 career map, J4 loading screen.</summary>
	public class MenuTests : MenuScene
	{
		/// <summary>
		/// Name of the last level reported by Host.LevelLoaded; null until a load happens.
		/// </summary>
		string loaded;

		public MenuTests()
		{
			Host.LevelLoaded += Loaded;
		}

		void Loaded(string level)
		{
			loaded = level;
		}

		public override void Dispose()
		{
			// Unhooked before the base cleanup, so later loads no longer write into this instance.
			Host.LevelLoaded -= Loaded;
			base.Dispose();
		}

		static CareerView CareerViewOf(Menu m)
		{
			// Null when no career view sits under UIContain_2D, which is how the tests tell that
			// the map is closed.
			Transform view = Find(m.mc.UIContain_2D, "Prafab  level  choise(Clone)");
			return view == null ? null : view.GetComponent<CareerView>();
		}

		[Fact]
		public void J2_MenuDressesBodhiAndTheCareerButtonFliesToTheMapAndBackReturns()
		{
			PlayerInfoController info = GlobalManager.instance.playerInfoController;
			// Head id 22 and body id 32 lead to the suit cowboy_head and pirate_body checked
			// below.
			info.SetShop_Head_Id(22);
			info.SetShop_Boby_Id(32);
			Menu m = MainMenu();

			Assert.Equal(new List<string> { "cowboy_head", "pirate_body" }, GlobelMember.player.suit);
			Assert.NotNull(m.bodhi.transform.Find("pirate_body"));
			// While the pirate body is worn, the renderer of the normal body is switched off.
			Assert.False(m.bodhi.transform.Find("normal_body").GetComponent<SkinnedMeshRenderer>().enabled);
			Assert.Equal("Career", m.ui.careerTxt.text);
			// The camera starts on the home anchor, within 0.01.
			Assert.True(Distance(Camera.main.gameObject, m.home) < 0.01f);

			Click(m.career);
			// Four seconds is enough for the camera to fly to the sky anchor and for the map to
			// open.
			Host.RunSeconds(4f);
			Assert.NotNull(CareerViewOf(m));
			Assert.True(Distance(Camera.main.gameObject, m.sky) < 1f);
			// On the map, back is shown and the left-top anchor is hidden; both flip again after
			// returning.
			Assert.True(m.back.activeSelf);
			Assert.False(m.leftTop.activeSelf);

			Click(m.back);
			Host.RunSeconds(4f);
			Assert.Null(CareerViewOf(m));
			Assert.True(Distance(Camera.main.gameObject, m.home) < 1f);
			Assert.False(m.back.activeSelf);
			Assert.True(m.leftTop.activeSelf);
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J2_BackIsIgnoredUntilTheCareerMapHasFinishedOpening()
		{
			Menu m = MainMenu();
			Click(m.career);
			// After 3 seconds back is already visible, but a click then does nothing: four seconds
			// later the map is still open and the camera is still at the sky.
			Host.RunSeconds(3f);
			Assert.True(m.back.activeSelf);
			Click(m.back);
			Host.RunSeconds(4f);

			Assert.NotNull(CareerViewOf(m));
			Assert.True(Distance(Camera.main.gameObject, m.sky) < 1f);
		}

		[Fact]
		public void J2_ASceneOverrideOfTheBodyIsWornAsABody()
		{
			// The hook sets curBody before the camera wakes, and the menu wears it as pirate_body.
			Menu m = MainMenu(scene => scene.mc.curBody = "pirate");

			Assert.Equal(new List<string> { "pirate_body" }, GlobelMember.player.suit);
			Assert.NotNull(m.bodhi.transform.Find("pirate_body"));
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J2_ATapBesideBodhiPlaysNoAction()
		{
			Menu m = MainMenu();
			// A tap at screen point (20,300), away from Bodhi, leaves him playing idle.
			Host.Tap(new Vector2(20, 300));
			Host.RunFrames(3);

			Assert.True(m.bodhi.animation.IsPlaying("idle"));
		}

		[Fact]
		public void J2_ChangeClothMergesThePartsIntoOneRendererOnTheirBonesAndPlaysThem()
		{
			// Two parts, each with one material and bound to the same bone, must merge into a
			// single renderer on the target with 2 materials and the bone list [bone, bone].
			ChangeCloth target = Make<ChangeCloth>("Target");
			Transform bone = Kid(target.gameObject, "Bip01").transform;
			foreach (string part in new[] { "bodhi_head_normal", "bodhi_body_pirate" })
			{
				SkinnedMeshRenderer smr = Kid(target.gameObject, part).AddComponent<SkinnedMeshRenderer>();
				smr.sharedMaterials = new[] { new Material(Shader.Find("Diffuse")) };
				smr.bones = new[] { bone };
			}
			Animation animation = Kid(target.gameObject, "rig").AddComponent<Animation>();
			Wake(target);
			Host.RunFrames(1);

			SkinnedMeshRenderer merged = target.GetComponent<SkinnedMeshRenderer>();
			Assert.Equal(2, merged.sharedMaterials.Length);
			Assert.Equal(new[] { bone, bone }, merged.bones);
			Assert.True(animation.IsPlaying("Take 001"));
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J2_SharedDialogsShowTheirTextCoverTheScreenAndCloseAfterTheirCallback()
		{
			GameObject ui = new GameObject("UI");
			DialogController dialogs = GlobalManager.instance.dialogController;
			int ok = 0, yes = 0;
			// The z of -300 becomes the dialog's local depth, which is checked below.
			dialogs.showOneButtonDialog("Saved!", ui, new Vector3(0, 0, -300), () => ok++);
			GameObject one = Child(ui, "Prefab_Dialog_OneButton(Clone)");
			Assert.Equal("Saved!", Child(one, "Anchor center/offset/content").GetComponent<UILabel>().text);
			Assert.Equal("OK", Child(one, "Anchor center/offset/yesBtn/label").GetComponent<UILabel>().text);
			// The dialog's collider covers the whole screen size, so taps cannot reach anything
			// behind it.
			Assert.Equal(GlobalConfig.SCREEN_VECTOR3, one.GetComponent<BoxCollider>().size);
			Assert.Equal(-300f, one.transform.localPosition.z);
			Click(Child(one, "Anchor center/offset/yesBtn"));
			Host.RunFrames(1);
			Assert.Equal(1, ok);
			Assert.True(one == null);

			dialogs.showTwoButtonDialog("Go to the bank?", ui, Vector3.zero, () => yes++);
			GameObject two = Child(ui, "Prefab_Dialog_TwoButton(Clone)");
			Assert.Equal("Yes", Child(two, "Anchor center/offset/yesBtn/label").GetComponent<UILabel>().text);
			// No closes the dialog without running the yes callback, so yes stays 0.
			Click(Child(two, "Anchor center/offset/noBtn"));
			Host.RunFrames(1);
			Assert.Equal(0, yes);
			Assert.True(two == null);
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J2_EscapeAsksBeforeQuittingOnlyOnceTheTutorialIsDone()
		{
			Menu m = MainMenu();
			// Before the study flag is cleared, Escape opens no dialog.
			Escape();
			Assert.Null(Find(m.root, "Prefab_Dialog_TwoButton(Clone)"));

			GlobalManager.instance.playerInfoController.SetIsStudy(false);
			m = MainMenu();
			Escape();
			GameObject dialog = Child(m.root, "Prefab_Dialog_TwoButton(Clone)");
			Assert.Equal("Do you want to quit the game?", Child(dialog, "Anchor center/offset/content").GetComponent<UILabel>().text);
			Assert.Equal("No", Child(dialog, "Anchor center/offset/noBtn/label").GetComponent<UILabel>().text);
			// The No button sits to the left of Yes.
			Assert.True(Child(dialog, "Anchor center/offset/noBtn").transform.localPosition.x < Child(dialog, "Anchor center/offset/yesBtn").transform.localPosition.x);
			Assert.False(m.leftTop.activeSelf);

			// Escape with the dialog open closes it and shows the left-top anchor again.
			Escape();
			Assert.True(dialog == null);
			Assert.True(m.leftTop.activeSelf);

			Escape();
			Click(Child(m.root, "Prefab_Dialog_TwoButton(Clone)/Anchor center/offset/noBtn"));
			Host.RunFrames(2);
			Assert.Null(Find(m.root, "Prefab_Dialog_TwoButton(Clone)"));
			Assert.True(m.leftTop.activeSelf);
			Assert.False(Logged("Application.Quit"));

			Escape();
			Click(Child(m.root, "Prefab_Dialog_TwoButton(Clone)/Anchor center/offset/yesBtn"));
			// The quit is seen through the log line Application.Quit.
			Assert.True(Logged("Application.Quit"));
		}

		[Fact]
		public void J2_EndlessSendsBodhiThroughThePortalThenLoadsTheNextEndlessMap()
		{
			Menu m = MainMenu();
			Click(m.endless);
			// A career click right after endless does not open the map: 4.5 seconds later there is
			// no career view and Bodhi is gone.
			Click(m.career);
			Host.RunSeconds(4.5f);
			Assert.Equal("MainMenu", loaded);
			Assert.True(m.bodhi == null);
			Assert.Null(CareerViewOf(m));

			Host.RunSeconds(1f);
			// One second later the loading scene starts, with MainGame3D and level el1 queued.
			Assert.Equal("GameLoadingScene", loaded);
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
			Assert.Equal("el1", GlobelMember.LoadedLevel);
			Assert.Equal("el1", GlobelMember.LoadLevel_Endless);
		}

		[Fact]
		public void J2_MusicFollowsTheSceneTheLevelTheVolumeAndThePause()
		{
			GlobalManager.instance.playerInfoController.SetMusicVol(0.4f);
			Menu m = MainMenu();
			AudioSource bga = m.music.GetComponent<AudioSource>();
			Assert.Equal("MainMenu", bga.clip.name);
			Assert.True(bga.isPlaying);
			// The music starts at the saved volume of 0.4.
			Assert.Equal(0.4f, bga.volume);

			GlobelSetting.SoundSetting("background", 0.7f);
			Assert.Equal(0.7f, bga.volume, 3);
			NotificationCenter.DefaultCenter.PostNotification(m.ui, "GamePause");
			// The pause notification mutes the listener, and the resume notification sets it back
			// to 1.
			Assert.Equal(0f, AudioListener.volume);
			NotificationCenter.DefaultCenter.PostNotification(m.ui, "GameResume");
			Assert.Equal(1f, AudioListener.volume);

			// With level p2, the music in the game scene plays the Paris clip.
			GlobelMember.LoadedLevel = "p2";
			Application.LoadLevel("MainGame3D");
			Host.RunFrames(1);
			BGAControler game = Wake(Make<BGAControler>("Music"));
			Host.RunFrames(1);
			Assert.Equal("Paris", game.GetComponent<AudioSource>().clip.name);
			GlobelSetting.SoundSetting("background", 0.2f);
			Assert.Equal(0.2f, game.GetComponent<AudioSource>().volume, 3);
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J3_TilesShowTheSavedStarsASwipeTurnsToTheNextWorldAndAnOpenTileLoadsItsLevel()
		{
			// Saves 2 stars on y1: its second star shows and its third does not, y2 is open but
			// has no stars, and y3 is locked with its button collider off.
			GlobalManager.instance.careerController.SetCareerStarLevelByName("y1", 2);
			Menu m = MainMenu();
			Click(m.career);
			Host.RunSeconds(4f);
			CareerView view = CareerViewOf(m);
			CareeritemView y1 = view.shaomoList[0], y2 = view.shaomoList[1], y3 = view.shaomoList[2];
			Assert.True(y1._starSp2.gameObject.activeSelf);
			Assert.False(y1._starSp3.gameObject.activeSelf);
			Assert.Equal("career_1", y2._iconSp.spriteName);
			Assert.Equal("2", y2._numSp.spriteName);
			Assert.False(y2._starSp1.gameObject.activeSelf);
			Assert.Equal("career_lockBG", y3._iconSp.spriteName);
			Assert.False(y3._btnBox.enabled);

			// A swipe from x 700 to x 200 in 5 steps turns the sphere 120 degrees, to the next
			// world.
			Host.Swipe(new Vector2(700, 300), new Vector2(200, 300), 5);
			Host.RunSeconds(1.5f);
			Assert.Equal(120f, m.sphere.transform.localEulerAngles.y, 1);
			Assert.Equal(Vector3.zero, view._fuhuoMove.transform.localPosition);
			Assert.Equal("career_2", view.fuhuoList[0]._iconSp.spriteName);

			// A locked tile loads nothing, so loaded stays MainMenu; an open tile starts the
			// loading scene.
			Click(y3.gameObject);
			Host.RunFrames(1);
			Assert.Equal("MainMenu", loaded);
			Click(view.fuhuoList[0].gameObject);
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
			Assert.Equal("e1", GlobelMember.LoadedLevel);
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
		}

		[Fact]
		public void J3_TheArrowsTurnOneWorldAtATimeAndEscapeLeavesTheMap()
		{
			GlobalManager.instance.playerInfoController.SetIsStudy(false);
			Menu m = MainMenu();
			Click(m.career);
			Host.RunSeconds(4f);
			CareerView view = CareerViewOf(m);

			// The second left click comes only 2 frames after the first and is ignored. After 1.5
			// s the sphere is at 240, one step of -120 from 0; the right click then brings it back
			// to 0.
			Click(Child(view.gameObject, "Anchor left/btnLeft"));
			Host.RunFrames(2);
			Click(Child(view.gameObject, "Anchor left/btnLeft"));
			Host.RunSeconds(1.5f);
			Assert.Equal(240f, m.sphere.transform.localEulerAngles.y, 1);
			Assert.Equal(Vector3.zero, view._baliMove.transform.localPosition);
			Assert.Equal("career_3", view.baliList[0]._iconSp.spriteName);
			Click(Child(view.gameObject, "Anchor right/btnRight"));
			Host.RunSeconds(1.5f);
			Assert.Equal(0f, m.sphere.transform.localEulerAngles.y, 1);
			Assert.Equal(Vector3.zero, view._shamoMove.transform.localPosition);

			Escape();
			Host.RunSeconds(4f);
			Assert.Null(CareerViewOf(m));
			Assert.True(Distance(Camera.main.gameObject, m.home) < 1f);
		}

		[Fact]
		public void J3_AfterAWinTheMenuOpensOnTheMapOfThatWorld()
		{
			// After a win on p2, the menu opens straight on the map of that world, with the sphere
			// at 240.
			GlobelMember.IsWin = true;
			GlobelMember.LoadedLevel = "p2";
			Menu m = MainMenu();
			Host.RunSeconds(1f);

			CareerView view = CareerViewOf(m);
			Assert.True(Distance(Camera.main.gameObject, m.sky) < 1f);
			Assert.Equal(240f, m.sphere.transform.localEulerAngles.y, 1);
			Assert.Equal(Vector3.zero, view._baliMove.transform.localPosition);
			Assert.False(m.leftTop.activeSelf);

			Click(m.back);
			Host.RunSeconds(4f);
			// Going back clears IsWin, so the next menu opens on the home view.
			Assert.False(GlobelMember.IsWin);
			Assert.True(m.leftTop.activeSelf);
		}

		[Fact]
		public void J4_LoadingScreenShowsTheArtOfTheLanguageAndLoadsTheSceneItWasGiven()
		{
			// Language t selects the CN loading art.
			GlobalManager.instance.languageController.Name = "t";
			GlobelMember.LoadScene = "NewPlayerManual";
			Application.LoadLevel("GameLoadingScene");
			Host.RunFrames(1);
			GameLoadingControl loading = Make<GameLoadingControl>("Loading");
			loading.loadingBG = loading.gameObject.AddComponent<GUITexture>();
			loading.loadingLangue = new GameObject("Langue").AddComponent<GUITexture>();
			loading.loadingTextureCN = new Texture2D(2, 2);
			Wake(loading);
			// Checked before any frame runs, so the texture must be picked during wake.
			Assert.Same(loading.loadingTextureCN, loading.loadingLangue.texture);

			Host.RunFrames(1);
			Assert.Equal("NewPlayerManual", loaded);
			// After the load, the loading object is gone while the global object is kept.
			Assert.True(loading == null);
			Assert.True(GlobalManager.instance.globalGameObject != null);
			Assert.False(Logged("Exception"));
		}
	}
}
