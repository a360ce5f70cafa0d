/*
 * Drives the older login, friend, rank, record, friend-choice, spawn and player-data screens
 * against a GameServer started for each test. Each test builds its scene with the GameTest
 * helpers, sets component fields by hand, and sends Unity messages or calls methods. It then runs
 * frames, or polls with Await until downloads settle, and checks both the server's recorded state
 * and what the screens show. The UNITY_WWW_HOSTS variable is switched to Offline to make requests
 * fail and must be set back to server.WwwHosts before any step expects an answer. Level loads are
 * captured through a Host.LevelLoaded handler that lives as long as the instance.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game.Tests.OlderScreensTests;

namespace Game.Tests
{
	/// <summary>J22: the older login, friend, rank and record screens against the web stand-in.</summary>
	public class OlderServerScreensTests : GameTest
	{
		/// <summary>
		/// xUnit creates a new class instance per fact, so every test gets its own server from
		/// StartServer.
		/// </summary>
		readonly GameServer server;
		/// <summary>
		/// Name of the last level Host reported as loaded; it stays null until a load happens,
		/// which is what the record test polls for.
		/// </summary>
		string loaded;

		public OlderServerScreensTests()
		{
			server = StartServer();
			Host.LevelLoaded += Loaded;
		}

		/// <summary>
		/// The handler is removed before base disposal so this instance's Loaded is not left
		/// attached to Host after the test.
		/// </summary>
		public override void Dispose() { Host.LevelLoaded -= Loaded; base.Dispose(); }
		void Loaded(string level) { loaded = level; }

		/// <summary>
		/// Screens cache avatars and level records under Unity's persistent data path, so file
		/// checks look there.
		/// </summary>
		static string Persistent(string file) { return Path.Combine(Application.persistentDataPath, file); }

		/// <summary>
		/// Find returns null for a missing child, and the GetComponent call then throws, so a
		/// missing label fails the test rather than reading empty.
		/// </summary>
		static string Label(Transform t, string child) { return t.Find(child).GetComponent<UILabel>().text; }

		/// <summary>Every host of the game pointed at a closed port.</summary>
		string Offline { get { return server.WwwHosts.Replace("127.0.0.1:" + server.Port, "127.0.0.1:9"); } }

		/// <summary>
		/// The offline login must still reach the menu without caching a failed avatar. The online
		/// login registers the player and shows name, level and face. A third login must read
		/// w1.png from disk, so /avatar/w1 is requested once.
		/// </summary>
		[Fact]
		public void J22_OldLoginStoresTheAccountShowsItThenStoresAndShowsTheFriends()
		{
			// The server already holds 40 for Lin, so the login is expected to carry that score
			// into GlobelMember.player.
			server.Scores["Lin"] = 40;
			server.Players.Add(new GameServer.Player { Id = "w2", Name = "Mei", Image = "http://images.example/avatar/w2", Level = 3 });
			// The MenuControl is disabled so Unity does not call its Update; its object fields are
			// wired by hand instead.
			MenuControl menu = Under(null, "Camera", typeof(Camera), typeof(MenuControl)).GetComponent<MenuControl>();
			menu.tag = "MainCamera";
			menu.enabled = false;
			menu.go_level = Under(null, "level");
			menu.go_setting = Under(null, "setting");
			menu.go_UIShop = Shop().gameObject;
			Under(null, "Main_Button", typeof(MainMenuButton));
			Under(null, "Back", typeof(UIPanel));
			UILabel user = Under(null, "user_name", typeof(UILabel)).GetComponent<UILabel>();
			UITexture face = Under(null, "face_Image", typeof(UITexture)).GetComponent<UITexture>();
			Under(null, "LoginView", typeof(LoginVIewControl));
			// Both components sit on one object so SendMessage reaches theLogin and UpdateFriend
			// alike.
			WeiboLogin login = Under(null, "login", typeof(WeiboLogin), typeof(UpdateFriends)).GetComponent<WeiboLogin>();
			Host.RunFrames(1);

			// Offline the login still goes on to the menu, and the failed avatar is not cached.
			System.Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", Offline);
			// The payload is newline-separated: id, name, avatar URL.
			login.SendMessage("theLogin", "w1\nLin\nhttp://images.example/avatar/w1");
			Assert.True(Await(() => GameObject.Find("LoginView") == null));
			Assert.False(File.Exists(Persistent("w1.png")));
			System.Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", server.WwwHosts);
			// The previous login destroyed LoginView, so a new one is needed for the await to see
			// it vanish again.
			Under(null, "LoginView", typeof(LoginVIewControl));
			login.SendMessage("theLogin", "w1\nLin\nhttp://images.example/avatar/w1");
			Assert.True(Await(() => GameObject.Find("LoginView") == null));
			Assert.Equal(LoginState.weibo, GlobelMember.theLoginState);
			Assert.Equal("Lin", server.Players.Find(p => p.Id == "w1").Name);
			Assert.Equal(40, GlobelMember.player.score);
			Assert.Equal("Lin\nlevel:1", user.text);
			Assert.NotNull(face.mainTexture);
			Assert.True(File.Exists(Persistent("w1.png")));
			Assert.Equal(1, menu.theType);
			Under(null, "LoginView", typeof(LoginVIewControl));
			login.SendMessage("theLogin", "w1\nLin\nhttp://images.example/avatar/w1");
			Assert.True(Await(() => GameObject.Find("LoginView") == null));
			// Only one avatar request across the second and third logins proves the third used the
			// cached w1.png.
			Assert.Single(server.Requests.FindAll(r => r.Path == "/avatar/w1"));

			// Friend ids are semicolon-separated and stored on the server under the logged-in id
			// w1.
			login.SendMessage("UpdateFriend", "w2;w3");
			Assert.True(Await(() => server.FriendLists.ContainsKey("w1")));
			Assert.Equal(new[] { "w2", "w3" }, server.FriendLists["w1"]);
			Under(null, "theGrid", typeof(UIGrid));
			// The first DownloadFriendsList runs one frame offline so its request fails; the
			// second, online, must still fill the grid.
			System.Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", Offline);
			Under(null, "friends", typeof(DownloadFriendsList));
			Host.RunFrames(1);
			System.Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", server.WwwHosts);
			Under(null, "friends", typeof(DownloadFriendsList));
			// Only w2 of the two friend ids is among server.Players, so exactly one card is
			// expected.
			Assert.True(Await(() => GameObject.Find("theGrid").transform.childCount == 1));
			Assert.Equal("Mei", Label(GameObject.Find("theGrid").transform.GetChild(0), "name"));
			Assert.Equal(3, GlobelMember.playerList[0].level);
			Assert.True(Await(() => GlobelMember.playerList[0].headPic != null));
			Assert.False(Logged("Exception"));
		}

		/// <summary>
		/// A distance counts only after StartGame, is saved on LostGameLoop under the user name
		/// plus "score", and the rank sorts by score.
		/// </summary>
		[Fact]
		public void ADistanceIsKeptAndUploadedAndTheRankListsTheBestFirst()
		{
			// LastTime reads the user name from this key, which yields the "Linscore" key checked
			// below.
			PlayerPrefs.SetString("newUserName", "Lin");
			server.Scores["Mei"] = 40;
			GameObject runner = Under(null, "runner");
			runner.tag = "Player";
			runner.transform.position = new Vector3(5, 0, 0);
			LastTime last = Under(null, "last", typeof(LastTime)).GetComponent<LastTime>();
			last.mystyle = new GUIStyle();
			last.upDateScoreUrl = "http://game-server.example/api/updateScore.php";
			Host.RunFrames(1);
			runner.transform.position = new Vector3(300, 0, 0);
			Host.RunFrames(1);
			// Moving the runner before StartGame leaves nowP at zero.
			Assert.Equal(0, last.nowP);
			NotificationCenter.DefaultCenter.PostNotification(last, "StartGame");
			Host.RunFrames(1);
			// After StartGame, with the runner at x=300, one frame is expected to give 29.
			Assert.Equal(29, last.nowP);
			NotificationCenter.DefaultCenter.PostNotification(last, "LostGameLoop");
			// The score is checked without Await, so LostGameLoop must save it in the same call.
			Assert.Equal(29, PlayerPrefs.GetInt("Linscore"));
			last.UploadScore();
			Assert.True(Await(() => server.Scores.ContainsKey("Lin")));

			Under(null, "theGrid", typeof(UIGrid));
			Under(null, "rank", typeof(DownloadRank));
			// Mei (40) and Lin (29) are the only scores, giving two rows with order 1 and 2.
			Assert.True(Await(() => GameObject.Find("theGrid").transform.childCount == 2));
			Transform first = GameObject.Find("theGrid").transform.GetChild(0), second = GameObject.Find("theGrid").transform.GetChild(1);
			Assert.Equal(new[] { "Mei", "40", "1" }, new[] { Label(first, "name"), Label(first, "score"), Label(first, "order") });
			Assert.Equal(new[] { "Lin", "29", "2" }, new[] { Label(second, "name"), Label(second, "score"), Label(second, "order") });
		}

		/// <summary>
		/// A friend's record uploaded under its file name must be fetched by the loading screen
		/// before MainGame3D loads.
		/// </summary>
		[Fact]
		public void AFriendsUploadedLevelRecordIsFetchedBeforeTheLevelLoads()
		{
			PlayerPrefs.SetString("userID", "demo_user_0001");
			// Only f1 gets a record file below, so the level should bring in one friend only.
			Under(null, "friends", typeof(UpdateFriends)).SendMessage("UpdateFriend", "f1;f2");
			GlobelMember.player.id = "f1";
			// The record names the friend Fay, and that name must reach playerList after loading.
			File.WriteAllText(Persistent("NL_f1_1_1.xml"), "<controlRecord><name>Fay</name><image>http://images.example/avatar/f1</image><Index>1.5_0</Index></controlRecord>");
			Under(null, "upload", typeof(UploadXML));
			Assert.True(Await(() => server.Files.ContainsKey("NL_f1_1_1.xml")));

			Under(null, "loading", typeof(LoadingScene), typeof(LoadOperating));
			Assert.True(Await(() => loaded != null));
			Assert.Equal("MainGame3D", loaded);
			Assert.Equal("Fay", GlobelMember.playerList[0].name);
			Assert.Single(GlobelMember.playerList);

			// DownloadUserXml is expected to save the server's file under the same name in the
			// persistent path.
			server.Files["NL_user1.xml"] = "<record><x>1</x></record>";
			Under(null, "xml", typeof(DownloadUserXml)).GetComponent<DownloadUserXml>().StartDownloadPlayersXML();
			Assert.True(Await(() => File.Exists(Persistent("NL_user1.xml"))));
			Assert.Contains("<x>1</x>", File.ReadAllText(Persistent("NL_user1.xml")));
			Assert.False(Logged("Exception"));
		}

		/// <summary>
		/// Cards map sex 0 to girl and 1 to boy, and each head is fetched once and then read from
		/// disk.
		/// </summary>
		[Fact]
		public void FriendCardsShowSexLevelNameAndTheHeadsThatAreFetchedOnceThenReadFromDisk()
		{
			GlobelMember.playerList.Add(new UserInfo { name = "Mei", sex = 0, level = 3 });
			GlobelMember.playerList.Add(new UserInfo { name = "Tao", sex = 1, level = 1 });
			Under(null, "View Camera", typeof(UIDraggableCamera));
			// The loading label starts non-empty so clearing it to "" can be checked.
			Under(Under(null, "loading"), "text", typeof(UILabel)).GetComponent<UILabel>().text = "loading...";
			GameObject card = Under(null, "card", typeof(MakeFriendCard), typeof(UIDragCamera));
			foreach (string n in new[] { "gender", "level", "name" }) Under(card, n, typeof(UILabel));
			Under(card, "image", typeof(UITexture));
			DownLoadPlayerInfo info = Under(null, "table", typeof(UITable), typeof(DownLoadPlayerInfo)).GetComponent<DownLoadPlayerInfo>();
			info.item = card;
			info.GetAllFriends();
			Assert.True(Await(() => info.transform.childCount == 2));
			Transform mei = info.transform.GetChild(0), tao = info.transform.GetChild(1);
			Assert.Equal(new[] { "girl", "level:3", "name:Mei" }, new[] { Label(mei, "gender"), Label(mei, "level"), Label(mei, "name") });
			Assert.Equal("boy", Label(tao, "gender"));
			Assert.Equal("", Label(GameObject.Find("loading").transform, "text"));
			Assert.NotNull(mei.Find("image").GetComponent<UITexture>().material.mainTexture);
			// Tao's head is cached under the friend's name as a PNG.
			Assert.True(File.Exists(Persistent("Tao.png")));
			// A second pass adds two more cards but must make no new requests, since both heads
			// are now on disk.
			int asked = server.Requests.Count;
			info.GetAllFriends();
			Assert.True(Await(() => info.transform.childCount == 4));
			Assert.Equal(asked, server.Requests.Count);

			// DownloadHeadImage requests HI_<userName>.jpg and puts it on the Object01 renderer.
			DownloadHeadImage head = Make<DownloadHeadImage>("head");
			head.userName = "Mei";
			Under(head.gameObject, "Object01", typeof(MeshRenderer));
			Wake(head);
			Assert.True(Await(() => head.transform.Find("Object01").renderer.material.mainTexture != null));
			Assert.Equal("/api/userImage/HI_Mei.jpg", server.Requests[server.Requests.Count - 1].Path);
		}

		/// <summary>
		/// Top slots hold chosen friends: a friend is taken once, taps beyond the free slots are
		/// ignored, and tapping a top slot frees it.
		/// </summary>
		[Fact]
		public void ChosenFriendsFillTheFreeTopSlotsOnceAndLeaveWhenTapped()
		{
			GameChoiceFriends_Manager m = Make<GameChoiceFriends_Manager>("choice");
			// Items 0-2 become top slots and 3-7 down items.
			m.items_top = new GameChoiceFriends_item_top[3];
			m.items_down = new GameChoiceFriends_item_down[5];
			for (int i = 0; i < 8; i++)
			{
				GameObject item = Under(m.gameObject, "item" + i), show = Under(item, "show"), none = Under(item, "null");
				// Each show button sends its click message to the manager object.
				Button(show, "btn", m.gameObject, i < 3 ? "btnClickTopItem" : "btnClickDownItem");
				if (i < 3)
				{
					GameChoiceFriends_item_top t = m.items_top[i] = item.AddComponent<GameChoiceFriends_item_top>();
					t.go_show = show; t.go_null = none;
					t.headtexture = C<UITexture>(item, "head");
					continue;
				}
				GameChoiceFriends_item_down d = m.items_down[i - 3] = item.AddComponent<GameChoiceFriends_item_down>();
				d.go_show = show; d.go_null = none;
				d.sp_bg = C<UISprite>(item, "bg"); d.lb_name = C<UILabel>(item, "name"); d.sp_sex = C<UISprite>(item, "sex");
				d.texture_head = C<UITexture>(item, "head");
			}
			Wake(m);
			Host.RunFrames(1);
			GameChoiceFriends_item_down[] down = m.items_down;
			Assert.Equal(new[] { "tester1", "14" }, new[] { down[0].lb_name.text, down[0].sp_sex.spriteName });
			Assert.Equal("13", down[3].sp_sex.spriteName);
			// Every down item starts on this default head, and the await waits until each has
			// swapped to its own texture.
			Texture2D blank = (Texture2D)Resources.Load("2dUI/Texture/defaultHead");
			Assert.NotNull(blank);
			Assert.True(Await(() => System.Array.TrueForAll(down, d => d._texture != blank && d.texture_head.mainTexture == d._texture)));
			// Top slot 0 is already filled, leaving slots 1 and 2 free.
			Assert.True(m.items_top[0].go_show.activeSelf && !m.items_top[0].isNull);

			// The repeated tap on down[0] must not take a second slot, and down[2] finds none
			// free.
			foreach (int i in new[] { 0, 0, 1, 2 }) Click(down[i].transform.Find("show/btn").gameObject);
			Assert.Same(down[0], m.items_top[1].curidown);
			Assert.Same(down[1], m.items_top[2].curidown);
			Assert.Equal("6_select", down[1].sp_bg.spriteName);
			Assert.False(down[2].isSelect);
			Assert.Equal(2, m.items_select.Count);

			// Freeing slot 1 unselects down[0] and resets its background to "6".
			Click(m.items_top[1].transform.Find("show/btn").gameObject);
			Assert.True(m.items_top[1].isNull && m.items_top[1].go_null.activeSelf);
			Assert.False(down[0].isSelect);
			Assert.Equal("6", down[0].sp_bg.spriteName);
			Click(down[2].transform.Find("show/btn").gameObject);
			Assert.Same(down[2], m.items_top[1].curidown);
			// Five uploads requests, one per down item, show that selection changes fetch no more
			// heads.
			Assert.Equal(5, server.Requests.FindAll(r => r.Path.StartsWith("/mini/uploads/")).Count);
		}

		/// <summary>
		/// Only a collider tagged Player triggers the spawn, and the frame is destroyed after
		/// spawning once.
		/// </summary>
		[Fact]
		public void ABornFrameSpawnsOneBodhiForThePlayerOnly()
		{
			GameObject runner = Under(null, "runner", typeof(BoxCollider));
			runner.tag = "Player";
			runner.transform.position = new Vector3(500, 0, 0);
			GameObject cam = Under(null, "cam", typeof(Camera), typeof(CameraMoveControl));
			cam.tag = "MainCamera";
			cam.GetComponent<CameraMoveControl>().enabled = false;
			cam.GetComponent<CameraMoveControl>().bodhi = runner.transform;
			GameObject frame = Under(null, "frame", typeof(BornFrame));
			Under(frame, "BornPoint").transform.position = new Vector3(40, 7, 0);
			Host.RunFrames(1);

			// A plain collider without the Player tag must not spawn anything.
			frame.SendMessage("OnTriggerEnter", Under(null, "rock", typeof(BoxCollider)).collider);
			Host.RunFrames(1);
			Assert.Null(GameObject.Find("Bodhi(Clone)"));
			frame.SendMessage("OnTriggerEnter", runner.collider);
			Host.RunFrames(1);
			// The clone takes the BornPoint's x and y, with a fixed z.
			Assert.Equal(new Vector3(40, 7, 43.11243f), GameObject.Find("Bodhi(Clone)").transform.position);
			// Unity's overloaded == reports the destroyed frame as null.
			Assert.True(frame == null);

			Under(null, "creator", typeof(CreatFriends)).GetComponent<CreatFriends>().CreatTheFriend(new Vector3(1, 2, 3));
			// CreatFriends adds a second Bodhi clone to the one from the frame.
			Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType(typeof(BoxCollider)), c => c.name == "Bodhi(Clone)").Length);
		}

		[Fact]
		public void PlayerDataUploadsARecordAndSavesTheDownloadedOneAndLeavesAMissingOneUnsaved()
		{
			// This key supplies the uploader id recorded by the server.
			PlayerPrefs.SetString("model_uid", "me");
			GlobelMember.LoadLevel_Endless = "el1";
			// Downloads for u1 are written here; the finally block deletes it so later tests start
			// without it.
			string folder = XmlIO.GetDataPath() + "/Record/u1";
			try
			{
				PlayerData data = Under(null, "data", typeof(PlayerData)).GetComponent<PlayerData>();
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml("<root><run>12</run></root>");
				data.UploadPlayerData(doc, "u1", "el1");
				Assert.True(Await(() => server.Records.Count == 1 && data.succeed));
				Assert.Equal(new[] { "u1", "el1", "el1", "me" }, new[] { server.Records[0].UserId, server.Records[0].Map, server.Records[0].GameId, server.Records[0].UploaderId });

				// el2 has no record on the server, so only el1 should be saved.
				data.DownloadPlayerData("u1", "el2");
				data.DownloadPlayerData("u1", "el1");
				Assert.True(Await(() => Directory.Exists(folder) && server.Requests.Exists(r => r.Path.EndsWith("/el2"))));
				data.DownloadPlayerHeadPic("u1", "http://images.example/avatar/u1");
				// The head picture plus the el1 record make two files.
				Assert.True(Await(() => Directory.GetFiles(folder).Length == 2));
				// Extra frames confirm the missing el2 record is never written late.
				Host.RunFrames(2);
				Assert.True(File.Exists(folder + "/headPic.png"));
				Assert.Equal(2, Directory.GetFiles(folder).Length);
				Assert.Equal("<root><run>12</run></root>", XmlIO.LoadXML("/Record/u1", "el1").InnerXml);

				data.UploadPlayerData(doc, "u1", "yeg1");
				Assert.True(Await(() => data.succeed));
				// AddPlayer fetches the user's yeg1 record; u1 has one and is added.
				data.SendMessage("AddPlayer", "u1");
				Assert.True(Await(() => GlobelMember.playerList.Count == 1));
				data.SendMessage("AddPlayer", "u2");
				Assert.True(Await(() => server.Requests.Exists(r => r.Path.EndsWith("/u2/fileName/yeg1"))));
				// u2 has no yeg1 record, so after its request and further frames the list must
				// still hold only u1.
				Host.RunFrames(5);
				Assert.Equal("u1", Assert.Single(GlobelMember.playerList).id);
			}
			finally
			{
				if (Directory.Exists(folder)) Directory.Delete(folder, true);
			}
		}
	}
}
