/*
 * Exercises the daily login reward, social login through both the ShareSDK start menu and the x…
 * player head, and sharing and inviting friends, against a GameServer started for each test.
 * Helpers build each scene's objects by hand, set every field the components read and call Wake
 * last; Run then advances frames until the server's replies have been handled. The requests,
 * users, records and messages the server collects are read under server.Sync. Relaunch saves a
 * login and a reward state, restarts, and shifts the server clock, so the reward decisions follow
 * the server's time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J14 daily reward, J15 social login and friends (ShareSDK and x… paths), J16 share and invite.</summary>
	public class SocialTests : GameTest
	{
		/// <summary>
		/// Set in the constructor, so each test instance starts its own server.
		/// </summary>
		readonly GameServer server;

		public SocialTests() { server = StartServer(); }

		// ---- the scenes' part ----

		static T Add<T>(GameObject parent, string name) where T : Component { return Kid(parent, name).AddComponent<T>(); }

		/// <summary>A button whose handler has its name.</summary>
		static GameObject Button(GameObject parent, string name, GameObject target) { return Button(parent, name, target, name); }

		static UITexture Texture(GameObject parent, string name)
		{
			UITexture t = Add<UITexture>(parent, name);
			t.material = new Material(Shader.Find("Unlit/Texture"));
			return t;
		}

		/// <summary>The phone's callback object that the scenes hold.</summary>
		static void Door()
		{
			// The ShareSDKCenter test looks this object up by the name _IOSDoor. Its three
			// components receive the phone's and the social services' callbacks.
			GameObject door = Kid(null, "_IOSDoor");
			door.AddComponent<IOSDoor>();
			door.AddComponent<SocialController>();
			door.AddComponent<xSocialMonitor>();
		}

		/// <summary>MainMenu: the start menu panel with its ShareSDK login parts, Bodhi and the door.</summary>
		static GameStarMenuUI StartMenu()
		{
			// The door is built first so the login callbacks have a receiver by the time the menu
			// wakes.
			Door();
			Add<TouchView>(null, "Bodhi");
			GameObject root = Kid(null, "UI Root");
			GameStarMenuUI menu = Make<GameStarMenuUI>("Panel  Start Menu new");
			GameObject m = menu.gameObject;
			m.transform.parent = root.transform;
			m.AddComponent<GameStartMenu_Social>();
			// Every field the menu reads is filled before the Wake at the end, so its start-up
			// sees the whole panel. The head and login buttons all route to the menu object.
			menu.go_btnMenu = new List<GameObject>();
			menu.careerTxt = Add<UILabel>(m, "career");
			menu.endlessTxt = Add<UILabel>(m, "endless");
			menu.shopTxt = Add<UILabel>(m, "shop");
			menu.lb_tip = Add<UILabel>(m, "tip");
			menu.go_btnBack = Kid(m, "back");
			menu.panelLeftTop = Kid(m, "Anchor  left  top");
			menu.panelRightTop = Kid(m, "Prefab_StartMenu_RightTop");
			menu.panelHead = Kid(menu.panelRightTop, "head");
			menu.textureHead = Texture(menu.panelHead, "texture");
			Button(menu.panelHead, "BtnImageHead", m);
			menu.panelLogin = Kid(menu.panelRightTop, "login");
			menu.go_hand = Kid(menu.panelLogin, "hand");
			GameStartMenuMovePanel move = Add<GameStartMenuMovePanel>(menu.panelRightTop, "move");
			menu.panelMove = move.gameObject;
			move.btn_weibo = Button(menu.panelMove, "BtnWeiBoLogin", m);
			move.btn_facebook = Button(menu.panelMove, "BtnFacebookLogin", m);
			move.btn_logout = Button(menu.panelMove, "Btn_Logout", m);
			return Wake(menu);
		}

		/// <summary>Runs frames until the condition holds, giving the web stand-in up to thirty seconds to answer.</summary>
		static bool Run(Func<bool> until)
		{
			// The 30-second limit turns a reply that never comes into a failed assertion instead
			// of a hang. The 1 ms sleep between frames leaves time for the server to answer.
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!until())
			{
				if (DateTime.Now > end) return false;
				Host.RunFrames(1);
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		static void ShareSdkLogin(GameStarMenuUI menu, string button)
		{
			Click(Child(menu.panelMove, button));
			// The login counts as done only when the friend result has arrived and the head
			// picture is loaded, and both of these need server replies.
			Assert.True(Run(() => ModelSocialFriend.myresult != null && menu.textureHead.mainTexture != null));
		}

		/// <summary>
		/// Matches by path suffix, so "/friends" counts any user's friends request; the read takes
		/// server.Sync like the other reads of the server's lists.
		/// </summary>
		int Asked(string path) { lock (server.Sync) return server.Requests.Count(r => r.Path.EndsWith(path)); }

		static DailyLoginView[] Daily() { return UnityEngine.Object.FindObjectsOfType(typeof(DailyLoginView)).Cast<DailyLoginView>().ToArray(); }

		static PlayerInfoController Player { get { return GlobalManager.instance.playerInfoController; } }

		/// <summary>A Weibo login that an earlier session saved, a reward state, and the server's clock at the given local time.</summary>
		void Relaunch(DateTime lastLogin, int loginTime, DateTime serverNow, int expiresInDays = 30)
		{
			// The expiry is written as yyyy-MM-dd HH:mm:ss. A negative expiresInDays gives a date
			// already past, which is what the expired-login test needs.
			ModelSocialUser.saveInLocal(new ModelSocialUser { id = "2000000001", token = "weibo-token-1", type = ModelSocialUserType.weibo,
				expires_in = DateTime.Now.AddDays(expiresInDays).ToString("yyyy-MM-dd HH:mm:ss"), name = "Lin Feng" });
			Player.SetLastLoginTime(lastLogin);
			Player.SetLoginTime(loginTime);
			RestartGame();
			// Set after the restart so the server reports serverNow. For example, a serverNow
			// three days ahead at 23:15 puts the server's clock that far ahead of the local one.
			server.ClockOffset = serverNow - DateTime.Now;
		}

		/// <summary>Runs until both time replies (the start menu's and the profile's) have been handled.</summary>
		void RunTimeChecks()
		{
			// Two getUnixTime requests are expected, one from the start menu and one from the
			// profile load; the extra 15 frames let both replies be acted on.
			Assert.True(Run(() => Asked("getUnixTime") == 2 && ModelSocialFriend.myresult != null));
			Host.RunFrames(15);
		}

		static string[] Row(DailyLoginItemView row)
		{
			// Flattened to strings so that one assertion compares a row's three sprites and its
			// tick.
			return new[] { row.contentSprite.spriteName, row.timeSprite.spriteName, row.countSprite.spriteName, row.tickObj.activeSelf.ToString() };
		}

		// ---- J14 daily reward ----

		[Fact]
		public void J14_TheFirstLoginShowsTheRewardPanelAndOkPaysDayOneOnce()
		{
			// With no saved login, the Weibo login sets off both time checks. The panel then
			// appears under the menu with six rows, and only day one is ticked.
			GameStarMenuUI menu = StartMenu();
			ShareSdkLogin(menu, "BtnWeiBoLogin");
			Assert.True(Run(() => Asked("getUnixTime") == 2));
			Host.RunFrames(15);

			DailyLoginView daily = Assert.Single(Daily());
			Assert.Same(menu.transform, daily.transform.parent);
			Assert.Equal("OK", daily.okLabel.text);
			DailyLoginItemView[] rows = daily.itemGrid.GetComponentsInChildren<DailyLoginItemView>();
			Assert.Equal(6, rows.Length);
			Assert.Equal(new[] { "coin1", "eTime1", "count1", "True" }, Row(rows[0]));
			Assert.Equal(new[] { "coin4", "eTime4", "count4", "False" }, Row(rows[3]));
			Assert.Equal(new[] { "diamond", "eTime6", "countDiamond", "False" }, Row(rows[5]));
			// Today is recorded as the last login time as soon as the panel shows, before OK is
			// pressed.
			Assert.Equal(DateTime.Now.Date, Player.GetLastLoginTime().Date);

			Click(Child(daily.gameObject, "okBtn"));
			Host.RunFrames(1);

			// Day one pays 100 coins and leaves the streak counter at 2, and the panel closes.
			Assert.Equal(100, Player.GetCoin());
			Assert.Equal(2, Player.GetLoginTime());
			Assert.Empty(Daily());
		}

		[Fact]
		public void J14_ALaterLoginOnTheSameDayShowsNoReward()
		{
			// The day is three days after local today, and both times fall on it: the last login
			// at 20:10 and the server clock at 23:15. No day has passed, so there is no reward.
			DateTime day = DateTime.Now.Date.AddDays(3);
			Relaunch(day.AddHours(20).AddMinutes(10), 2, day.AddHours(23).AddMinutes(15));
			StartMenu();
			RunTimeChecks();

			Assert.Empty(Daily());
			// Neither the last login time nor the counter changes.
			Assert.Equal(day.AddHours(20).AddMinutes(10), Player.GetLastLoginTime());
			Assert.Equal(2, Player.GetLoginTime());
		}

		[Fact]
		public void J14_TheNextDayGoesOnWithTheStreakAndFromDayFiveADiamondIsPaid()
		{
			DateTime day = DateTime.Now.Date.AddDays(3);
			// The last login was yesterday evening with the counter at 5, so the fifth row (index
			// 4) is today's. OK then pays one diamond and no coins, and the counter becomes 6.
			Relaunch(day.AddDays(-1).AddHours(20).AddMinutes(10), 5, day.AddHours(1));
			StartMenu();
			RunTimeChecks();

			DailyLoginView daily = Assert.Single(Daily());
			DailyLoginItemView[] rows = daily.itemGrid.GetComponentsInChildren<DailyLoginItemView>();
			Assert.True(rows[4].tickObj.activeSelf);
			Assert.False(rows[5].tickObj.activeSelf);
			// The new last login time is the server's 01:00, within a minute, since it comes from
			// the server clock and not the local one.
			Assert.Equal(day.AddHours(1), Player.GetLastLoginTime(), TimeSpan.FromMinutes(1));

			Click(Child(daily.gameObject, "okBtn"));
			Host.RunFrames(1);

			Assert.Equal(1, Player.GetDiamond());
			Assert.Equal(0, Player.GetCoin());
			Assert.Equal(6, Player.GetLoginTime());
		}

		[Fact]
		public void J14_AMissedDayStartsTheStreakAgainAtDayOne()
		{
			DateTime day = DateTime.Now.Date.AddDays(3);
			// A last login two days back, with the counter at 4, breaks the streak. Only one row
			// is ticked, OK pays day one's 100 coins and the counter is left at 2.
			Relaunch(day.AddDays(-2).AddHours(9), 4, day.AddHours(10));
			StartMenu();
			RunTimeChecks();

			DailyLoginView daily = Assert.Single(Daily());
			Assert.Equal(1, daily.itemGrid.GetComponentsInChildren<DailyLoginItemView>().Count(r => r.tickObj.activeSelf));
			Click(Child(daily.gameObject, "okBtn"));
			Host.RunFrames(1);

			Assert.Equal(100, Player.GetCoin());
			Assert.Equal(2, Player.GetLoginTime());
		}

		// ---- J15 social login and friends ----

		[Fact]
		public void J15_ShareSdkWeiboLoginShowsThePlayerStoresHimLoadsFriendsAndRecords_LogoutClearsThem()
		{
			// Gives one friend a record on map el1, so the records download has something to find.
			lock (server.Sync) server.Records.Add(new GameServer.Record { UserId = "2000000002", Map = "el1", Content = "<Record />" });
			GameStarMenuUI menu = StartMenu();
			ShareSdkLogin(menu, "BtnWeiBoLogin");

			// The login is saved locally and its picture is written to
			// persistentDataPath/user/<id>.png. The server is then told about the user once, with
			// sns type sina and the login token.
			ModelSocialUser me = ModelSocialUser.loadformLocal();
			Assert.Equal("Lin Feng", me.name);
			Assert.Equal(1, me.getGender());
			Assert.Equal("2000000001", LocalUserInfo.getID());
			Assert.Equal("http://images.example/avatar/2000000001", me.imageUrl);
			Assert.True(menu.panelHead.activeSelf);
			Assert.False(menu.panelLogin.activeSelf);
			Assert.True(File.Exists(Application.persistentDataPath + "/user/2000000001.png"));
			Assert.True(Run(() => { lock (server.Sync) return server.Users.Count == 1; }));
			GameServer.User stored = server.Users[0];
			Assert.Equal(new[] { "2000000001", "Lin Feng", "sina", "weibo-token-1" }, new[] { stored.UserId, stored.Name, stored.SnsType, stored.Token });
			Assert.Equal("Tao Tao", ModelSocialFriend.getFriendByID("2000000003").name);
			GameServer.Request muli;
			// The single downloadMuli request asks for both friends' records on maps el1 to el5.
			// Only el1 has one, so isExitRecord is true for el1 and false for el2.
			lock (server.Sync) muli = server.Requests.Single(r => r.Path.EndsWith("downloadMuli"));
			Assert.Equal("[\"2000000002\",\"2000000003\"]", muli.Fields["users"]);
			Assert.Equal("[\"el1\",\"el2\",\"el3\",\"el4\",\"el5\"]", muli.Fields["maps"]);
			Assert.True(ModelSocialFriend.isExitRecord("el1"));
			Assert.False(ModelSocialFriend.isExitRecord("el2"));

			// Tapping the head opens the sliding panel. Its logout clears the saved user, the
			// local id and the friend result, and swaps the login panel back in.
			Click(Child(menu.panelHead, "BtnImageHead"));
			Assert.True(menu.panelMove.activeSelf);
			Click(Child(menu.panelMove, "Btn_Logout"));
			Host.RunFrames(2);

			Assert.False(ModelSocialUser.isLogin);
			Assert.Equal("", ModelSocialUser.loadformLocal().getUID());
			Assert.Equal("", LocalUserInfo.getID());
			Assert.Null(ModelSocialFriend.myresult);
			Assert.True(menu.panelLogin.activeSelf);
			Assert.False(menu.panelHead.activeSelf);
		}

		[Fact]
		public void J15_ShareSdkFacebookLoginStoresTheUserLoadsFriendsAndComesBackOnRelaunch()
		{
			GameStarMenuUI menu = StartMenu();
			ShareSdkLogin(menu, "BtnFacebookLogin");

			Assert.Equal("alice.runner", ModelSocialUser.loadformLocal().name);
			Assert.True(Run(() => { lock (server.Sync) return server.Users.Count == 1; }));
			Assert.Equal(new[] { "300000000000001", "facebook" }, new[] { server.Users[0].UserId, server.Users[0].SnsType });
			Assert.Equal("Carol Dash", ModelSocialFriend.getFriendByID("300000000000003").name);

			// The restart keeps the saved login. Requests are cleared after it, so the count below
			// covers only the relaunch.
			RestartGame();
			lock (server.Sync) server.Requests.Clear();
			menu = StartMenu();

			// On relaunch the saved login comes back without a click, reloading the picture and
			// the friends with exactly one friends request.
			Assert.True(Run(() => ModelSocialUser.isLogin && menu.textureHead.mainTexture != null && ModelSocialFriend.myresult != null));
			Assert.True(menu.panelHead.activeSelf);
			Assert.Equal(1, Asked("300000000000001/friends"));
		}

		[Fact]
		public void J15_AShareSdkCenterTokenRegistersTheUserWithItsSnsType()
		{
			Door();
			// Calls the Facebook token callback directly, with no menu at all, and expects one
			// addUser request carrying sns_type facebook.
			new ShareSDKCenter().TokenFacebook(GameObject.Find("_IOSDoor").GetComponent<IOSDoor>());
			Assert.True(Run(() => Asked("addUser") == 1));
			lock (server.Sync) Assert.Equal("facebook", server.Requests.Single(r => r.Path.EndsWith("addUser")).Fields["sns_type"]);
		}

		[Fact]
		public void J15_AnExpiredSavedLoginIsNotRestored()
		{
			// The expiry is one day past. After 30 frames there is no login, no request of any
			// kind and no head picture.
			Relaunch(DateTime.MinValue, 1, DateTime.Now, -1);
			GameStarMenuUI menu = StartMenu();
			Host.RunFrames(30);

			Assert.False(ModelSocialUser.isLogin);
			lock (server.Sync) Assert.Empty(server.Requests);
			Assert.Null(menu.textureHead.mainTexture);
		}

		/// <summary>MainMenu's x… login head: the head, its login, picture and sliding panels, and its buttons.</summary>
		static xStartMenuPlayerHead PlayerHead()
		{
			// Uses the same door as the menu. The head's panels are built by hand, and each button
			// routes to the head object.
			Door();
			xStartMenuPlayerHead head = Make<xStartMenuPlayerHead>("Prefab_StartMenu_RightTop");
			GameObject h = head.gameObject;
			head.lb_tip = Add<UILabel>(h, "tip");
			head.panelLogin = Add<xStartMenuPlayerHeadLogin>(h, "login");
			head.panelLogin.go_tip = Add<GameStartMenu_LoginLabel>(head.panelLogin.gameObject, "loginTip").gameObject;
			head.panelLogin.go_tip.AddComponent<UILabel>();
			Button(head.panelLogin.gameObject, "BtnLogin", h);
			head.panelHeadImage = Add<xStartMenuPlayerHeadImage>(h, "headImage");
			head.panelHeadImage.textureHead = Texture(head.panelHeadImage.gameObject, "texture");
			Button(head.panelHeadImage.gameObject, "BtnImageHead", h);
			head.panelMove = Add<xStartMenuPlayerHeadPanelMove>(h, "move");
			GameObject move = head.panelMove.gameObject;
			head.panelMove.panelMove = Kid(move, "panel");
			head.panelMove.panelTip = Kid(move, "panelTip");
			head.panelMove.btn_weibo = Button(head.panelMove.panelMove, "BtnWeiBoLogin", h);
			head.panelMove.btn_facebook = Button(head.panelMove.panelMove, "BtnFacebookLogin", h);
			head.panelMove.btn_logout = Button(head.panelMove.panelMove, "Btn_Logout", h);
			return Wake(head);
		}

		[Fact]
		public void J15_XLoginShowsThePlayerHeadStoresHimLoadsFriendsAndRecords_LogoutClearsThem()
		{
			// Gives one friend a record on map el3 for the records download to find.
			lock (server.Sync) server.Records.Add(new GameServer.Record { UserId = "300000000000002", Map = "el3", Content = "<Record />" });
			xStartMenuPlayerHead head = PlayerHead();
			// A few frames let the head show its login panel and tip before any login.
			Host.RunFrames(3);
			Assert.True(head.panelLogin.gameObject.activeSelf);
			Assert.Equal("Log in to challenge your friends!", head.panelLogin.go_tip.GetComponent<UILabel>().text);

			Click(head.panelMove.btn_facebook);
			Assert.True(Run(() => ModelSocialFriend.myresult != null && head.panelHeadImage.textureHead.mainTexture != null));

			// After the Facebook button, the x… player is logged in with its name saved under
			// xPlayerName. The head picture is shown, and the logout button replaces the login
			// buttons.
			Assert.True(xSocialManager.instance.playerController.isOK());
			Assert.Equal("Alice Runner", PlayerPrefs.GetString("xPlayerName"));
			Assert.True(head.panelHeadImage.gameObject.activeSelf);
			Assert.False(head.panelLogin.go_tip.activeSelf);
			Assert.True(head.panelMove.btn_logout.activeSelf);
			Assert.False(head.panelMove.btn_facebook.activeSelf);
			Assert.True(Run(() => { lock (server.Sync) return server.Users.Count == 1; }));
			Assert.Equal(new[] { "300000000000001", "Alice Runner" }, new[] { server.Users[0].UserId, server.Users[0].Name });
			Assert.Equal("Bob Jumper", ModelSocialFriend.getFriendByID("300000000000002").name);
			Assert.True(ModelSocialFriend.isExitRecord("el3"));
			Assert.False(ModelSocialFriend.isExitRecord("el1"));

			Click(head.panelMove.btn_logout);
			Host.RunFrames(2);

			// Logout sets xloginState to 0, clears the local id and the friend result, and brings
			// the login panel and buttons back.
			Assert.False(xSocialManager.instance.playerController.isloginState());
			Assert.Equal(0, PlayerPrefs.GetInt("xloginState"));
			Assert.Equal("", LocalUserInfo.getID());
			Assert.Null(ModelSocialFriend.myresult);
			Assert.True(head.panelLogin.gameObject.activeSelf);
			Assert.True(head.panelMove.btn_facebook.activeSelf);
		}

		// ---- J16 share and invite ----

		/// <summary>MainGame3D's UI controller; the game shows its result screen there, as MainGameControl does.</summary>
		static UIGameOver GameOver(gameOverType type)
		{
			// The controller sits under a Camera object, as in the game scene. event_showGameOver
			// builds the result screen beneath it, and Single requires exactly one UIGameOver.
			GameUIController ui = Add<GameUIController>(Kid(null, "Camera"), "Anchor  Center Controller");
			ui.event_showGameOver(type);
			return ui.GetComponentsInChildren<UIGameOver>().Single();
		}

		/// <summary>
		/// SingleOrDefault gives null once the panel has been destroyed, which is how the share
		/// tests see it close.
		/// </summary>
		static UIGameSocial Social() { return UnityEngine.Object.FindObjectsOfType(typeof(UIGameSocial)).Cast<UIGameSocial>().SingleOrDefault(); }

		[Fact]
		public void J16_ACareerWinIsSharedWithItsLevelThroughThePhone()
		{
			Door();
			// A logged-in x… player of type 2 makes the panel open on its share page rather than
			// its login page.
			xSocialExchange.LoginIn("2");
			Assert.True(Run(() => xSocialManager.instance.playerController.isOK()));
			// Level p3 supplies the level name in the share text and logo 4.
			GlobelMember.LoadedLevel = "p3";
			UIGameOver over = GameOver(gameOverType.win);

			Click(Child(over.gameObject, "result_win/btn4/share"));
			UIGameSocial social = Social();
			Assert.False(over.gameObject.activeSelf);
			Assert.True(social.go_share.gameObject.activeSelf);
			Assert.False(social.go_login.gameObject.activeSelf);
			Assert.Equal("4", social.go_share.logo.spriteName);
			Assert.Contains("Paris 3", social.go_share.lb_content.text);
			Assert.Equal("Share", social.go_share.btn_content.text);

			Click(Child(social.gameObject, "share/btnShare"));
			Host.RunFrames(2);

			// The phone receives one share made of type, text and image. The panel then closes,
			// the result screen comes back and the share is logged.
			string[] shared = Assert.Single(Android.Activity.Shared);
			Assert.Equal("2", shared[0]);
			Assert.Contains("Paris 3", shared[1]);
			Assert.Equal("http://images.example/share.png", shared[2]);
			Assert.Null(Social());
			Assert.True(over.gameObject.activeSelf);
			Assert.True(Logged("---shareInfoOK---1"));
		}

		[Fact]
		public void J16_WithoutLoginTheSocialPanelAsksToLogInAndItsButtonSharesAnEndlessRunsDistance()
		{
			Door();
			GlobelMember.LoadedLevel = "el7";
			// 1234.6 m is shown as 1234m, so the distance is cut down to whole metres, not
			// rounded.
			RunDistant.bodhiDistant = 1234.6f;
			UIGameOver over = GameOver(gameOverType.endless);

			Click(Child(over.gameObject, "result_less/btn3/share"));
			Host.RunFrames(1);
			UIGameSocial social = Social();
			Assert.True(social.go_login.gameObject.activeSelf);
			Assert.False(social.go_share.gameObject.activeSelf);
			Assert.Equal("Log in to run with your friends and share your best runs.", social.go_login.lb_content.text);

			// The login button switches the panel to its share page with logo 3, and the share
			// then goes out with type 1.
			Click(Child(social.gameObject, "login/btnLoginWeibo"));
			Assert.True(social.go_share.gameObject.activeSelf);
			Assert.Equal("3", social.go_share.logo.spriteName);
			Assert.Contains("1234m", social.go_share.lb_content.text);
			Click(Child(social.gameObject, "share/btnShare"));
			Host.RunFrames(2);

			string[] shared = Assert.Single(Android.Activity.Shared);
			Assert.Equal("1", shared[0]);
			Assert.Contains("1234m", shared[1]);
		}

		/// <summary>The game-over scene's invite panel, with the grid the entries go in and its buttons.</summary>
		static GameInviteFriend Invite()
		{
			// The panel starts hidden, and entries are parented to the grid; showView and
			// btn_invite route to the invite component.
			GameInviteFriend invite = Make<GameInviteFriend>("GameInviteFriend");
			invite.listPanel = new List<GameInviteFriend_ManPanel>();
			invite.panelGameInvite = Kid(invite.gameObject, "panel");
			invite.panelGameInvite.SetActive(false);
			invite.fatherParent = Add<UIGrid>(invite.panelGameInvite, "grid").gameObject;
			Button(invite.panelGameInvite, "btn_invite", invite.gameObject);
			Button(invite.gameObject, "showView", invite.gameObject);
			return Wake(invite);
		}

		[Fact]
		public void J16_TheInviteListShowsTheFacebookFriendsTheServiceAnswersAndSendsTheInvite()
		{
			GameStarMenuUI menu = StartMenu();
			GameInviteFriend invite = Invite();
			Click(Child(invite.gameObject, "showView"));
			// Without a login, the panel opens empty and no friends request is made.
			Host.RunFrames(5);
			Assert.True(invite.panelGameInvite.activeSelf);
			Assert.Empty(invite.listPanel);
			Assert.Equal(0, Asked("/friends"));

			ShareSdkLogin(menu, "BtnFacebookLogin");
			Click(Child(invite.gameObject, "showView"));
			// After the Facebook login, a second showView fetches the friends, and the list fills
			// once the reply has been handled.
			Assert.True(Run(() => invite.listPanel.Count == 2));

			Assert.Equal(new[] { "300000000000002", "300000000000003" }, invite.listPanel.Select(p => p.ManID));
			// Names are cut to their first six characters plus a dot, and the grid places the
			// entries 200 apart along x.
			Assert.Equal(new[] { "bob.ju.", "carol.." }, invite.listPanel.Select(p => p.lb_Name.text));
			Assert.Equal(new[] { "14", "13" }, invite.listPanel.Select(p => p.sp_sex.spriteName));
			Assert.All(invite.listPanel, p => Assert.Same(invite.fatherParent.transform, p.transform.parent));
			Assert.Equal(new Vector3(200, 0, 0), invite.listPanel[1].transform.localPosition);

			GameInviteFriend_ManPanel carol = invite.listPanel[1];
			// Clicking an entry selects it, with the selected background and a check mark. Invite
			// then sends one message from the logged-in user to that friend only.
			Click(carol.gameObject);
			Assert.Equal("6_select", carol.sp_bg.spriteName);
			Assert.True(carol.sp_check.gameObject.activeSelf);
			Click(Child(invite.gameObject, "panel/btn_invite"));
			Assert.True(Run(() => { lock (server.Sync) return server.Messages.Count == 1; }));

			GameServer.Message sent = server.Messages[0];
			Assert.Equal(new[] { "300000000000001", "alice.runner", "300000000000003", "carol.dash" }, new[] { sent.FromId, sent.FromName, sent.ToId, sent.ToName });
		}

		[Fact]
		public void J16_TheWeiboInviteListShowsAtMostEightFriendsWithTheirSex()
		{
			// Adds eight more Weibo friends, with ids ending 04 to 11, to the existing account, so
			// there are more friends than the list can show.
			GameServer.Account me = server.FindAccount(GameServer.Weibo, "2000000001");
			for (int i = 4; i <= 11; i++)
				server.MakeFriends(me, server.AddAccount(GameServer.Weibo, "20000000" + i.ToString("00"), "t" + i, "Friend " + i, "f"));
			GameStarMenuUI menu = StartMenu();
			ShareSdkLogin(menu, "BtnWeiBoLogin");
			GameInviteFriend invite = Invite();

			Click(Child(invite.gameObject, "showView"));
			Assert.True(Run(() => invite.listPanel.Count > 0));

			// The grid holds only eight entries; the first two show their shortened names and
			// their sex sprites.
			Assert.Equal(8, invite.fatherParent.transform.childCount);
			Assert.Equal(new[] { "Mei Me.", "Tao Ta." }, invite.listPanel.Take(2).Select(p => p.lb_Name.text));
			Assert.Equal(new[] { "13", "14" }, invite.listPanel.Take(2).Select(p => p.sp_sex.spriteName));
		}
	}
}
