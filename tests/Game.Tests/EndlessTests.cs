using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The endless run (J8). The test makes what the MainGame3D scene holds (the runner, the friends'
	/// placer bound to it, the camera, the pause object, the UI anchor, the relive control) and
	/// delivers the landings and triggers that physics would.
	/// </summary>
	public class EndlessTests : MainGameSceneTest
	{
		/// <summary>
		/// Bob's record on el1: its rundistant of 12 is what UserRunData reports and the death
		/// notice quotes, and its two opera entries are the two steps the ghost replays.
		/// </summary>
		const string FriendRun = "<root><deadinfo>46</deadinfo><rundistant>12</rundistant><rundis>1200</rundis><opera>0.5,400_60,y</opera><opera>0.6,460_70,y</opera></root>";
		/// <summary>
		/// A record whose rundistant of 1000 shows as "1000M" on an end card.
		/// </summary>
		const string LongRun = "<root><rundistant>1000</rundistant><opera>60,9000_60,y</opera></root>";
		// The phone's signed-in Facebook player and his friends on the web stand-in (Alexandrina added by SignIn).
		const string Me = "300000000000001", Bob = "300000000000002", Carol = "300000000000003", Alexandrina = "300000000000004";

		string loaded;
		GameServer server;

		public override void Dispose()
		{
			base.Dispose();
			// The downloads leave a folder per user under Record, such as Record/<id>/el1.dat;
			// each one is deleted so that no test starts with another's files.
			foreach (string id in new[] { Me, Bob, Carol, Alexandrina, "BB" })
				if (Directory.Exists(XmlIO.GetDataPath() + "Record/" + id)) Directory.Delete(XmlIO.GetDataPath() + "Record/" + id, true);
		}

		/// <summary>The menu's endless button and the loading screen, then the scene's objects.</summary>
		void Endless()
		{
			// Keeps the name of the last level loaded, which the tests compare after menu buttons
			// and world changes.
			Host.LevelLoaded += l => loaded = l;
			Make<GameStartMenuControl>("menu").loadEndLess();
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
			// The loading scene's part: load whichever scene GlobelMember.LoadScene names.
			Application.LoadLevel(GlobelMember.LoadScene);
			Host.RunFrames(1);
			Scene();
		}

		void Scene()
		{
			// The placer is made before the rest of the scene, but it is bound to the runner only
			// after Scene has made it, and it is woken last.
			AddFriends friends = Make<AddFriends>("AddFriends");
			Scene(typeof(SkinMeshSystem));
			friends.target = bodhi;
			Wake(friends);
		}

		/// <summary>Physics' part: each runner that falls touches the ground.</summary>
		void Land()
		{
			GameObject floor = GameObject.FindGameObjectWithTag("groundcollider");
			// Without a ground collider nothing lands.
			if (floor == null) return;
			Collision ground = new Collision(floor.GetComponent<Collider>());
			foreach (GameObject r in GameObject.FindGameObjectsWithTag("Player"))
				if (r.transform.root.GetComponent<Rigidbody>().velocity.y <= 0) r.transform.root.SendMessage("OnCollisionEnter", ground);
		}

		bool Run(System.Func<bool> done, int frames)
		{
			return Host.RunUntil(() =>
			{
				Land();
				// A coin fires its trigger once the runner's x has reached its own.
				foreach (GameObject c in GameObject.FindGameObjectsWithTag("coin"))
					if (c.transform.position.x <= bodhi.transform.position.x) c.SendMessage("OnTriggerEnter", bodhi.GetComponent<Collider>());
				GameObject hole = GameObject.Find("Hole(Clone)");
				// The hole fires only while the runner's collider is enabled, and only once he has
				// reached its x.
				if (hole != null && bodhi.GetComponent<Collider>().enabled && hole.transform.position.x <= bodhi.transform.position.x) hole.SendMessage("OnTriggerEnter", bodhi.GetComponent<Collider>());
				return done();
			}, frames);
		}

		static GameServer.Record Record(string user, string content, string map = "el1")
		{
			return new GameServer.Record { UserId = user, Map = map, Content = content };
		}

		/// <summary>The menu's part: the player signs in (x… Facebook, three friends) and the friends' records of the next maps download.</summary>
		void SignIn(params GameServer.Record[] records)
		{
			server = StartServer();
			// Adds Alexandrina's account as a friend of Me's account; the records passed in are
			// then queued on the server under its lock.
			server.MakeFriends(server.FindAccount(GameServer.Facebook, Me), server.AddAccount(GameServer.Facebook, Alexandrina, "facebook-token-4", "Alexandrina", "female"));
			lock (server.Sync) server.Records.AddRange(records);
			GameObject door = Kid(null, "_IOSDoor");
			door.AddComponent<IOSDoor>();
			door.AddComponent<xSocialMonitor>();
			xSocialExchange.LoginIn("2");
			// Waits up to ten seconds for the friends' result to come back from the server.
			Assert.True(Await(() => ModelSocialFriend.myresult != null));
		}

		NewFingerControl Ghost(string id = Bob)
		{
			// The AI runner replaying the friend with that id, or null when none is in the scene.
			return System.Array.Find(Object.FindObjectsOfType(typeof(NewFingerControl)), f => ((NewFingerControl)f).isAI && ((NewFingerControl)f).info.id == id) as NewFingerControl;
		}

		/// <summary>Runs frames until the condition holds, giving the web stand-in time to answer.</summary>
		static bool Await(System.Func<bool> condition)
		{
			// A wall-clock deadline, because the server answers on its own threads whatever the
			// frame count. Each pass runs a frame and sleeps a millisecond, and the last check is
			// returned so that a success at the deadline still counts.
			System.DateTime end = System.DateTime.Now.AddSeconds(10);
			while (!condition() && System.DateTime.Now < end)
			{
				Host.RunFrames(1);
				System.Threading.Thread.Sleep(1);
			}
			return condition();
		}

		static object Field(object o, string name)
		{
			// Reads an instance field of any visibility declared on the object's runtime type.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void J8_SegmentsFollowOnAFriendRunsItsDownloadedRecordAndTheEndRanksPaysAndUploads()
		{
			// Bob and Carol run el1, the first map handed out; Alexandrina's record is for el2, so
			// she shows up only after Again.
			SignIn(Record(Bob, FriendRun), Record(Carol, LongRun), Record(Alexandrina, LongRun, "el2"));
			Assert.True(File.Exists(XmlIO.GetDataPath() + "Record/" + Bob + "/el1.dat"));

			Endless();
			Assert.Equal("el1", GlobelMember.LoadedEL);
			Assert.Equal("y0", GlobelMember.LoadedLevel);
			Host.RunFrames(1);
			NewFingerControl ghost = Ghost();
			Assert.Equal("Bodhi", ghost.name);
			Assert.Equal(new Vector3(-80, 19.77921f, 41.57069f), ghost.transform.position);
			Assert.Equal(-160, Ghost(Carol).transform.position.x);
			Assert.Null(Ghost(Alexandrina));
			Assert.Equal(2, ghost.info.operaRecords.Count);
			Assert.Equal(12, UserRunData.GetPlayerRunDistant(Bob));
			Assert.Equal(bodhi.transform, Camera.main.GetComponent<CameraMoveControl>().bodhi);
			// Two floors exist at the start; later there are five, at -500, 0 and then every 1200
			// up to 3600.
			Assert.Equal(2, Object.FindObjectsOfType(typeof(CreatFloor)).Length);

			// Bob's ghost reaches his second opera entry within 30 frames, somewhere between x 400
			// and 440, without the distance component, and jumping.
			Assert.True(Run(() => ghost.info.operaRecordsIndex == 1, 30));
			Assert.True(ghost.GetComponent<BodhiRunDistant>() == null);
			Assert.InRange(ghost.transform.position.x, 400f, 440f);
			Assert.Equal(43.11243f, ghost.transform.position.z);
			Assert.Equal(bodhiRunState.jumpUp, ghost.GetComponent<BodhiControl>().theRunState);
			// Then his run ends: the ghost is gone within 10 frames, and the death notice quotes
			// his rundistant of 12.
			Assert.True(Run(() => ghost == null, 10));
			GUIText[] notices = GameObject.Find("Prefab_DeathFriendInfo(Clone)").GetComponentsInChildren<GUIText>();
			Assert.Contains("Bob Jumper was stopped by a mummy at 12m", System.Array.ConvertAll(notices, t => t.text));

			Assert.True(Run(() => Object.FindObjectsOfType(typeof(CreatFloor)).Length == 5, 300));
			float[] floors = System.Array.ConvertAll(Object.FindObjectsOfType(typeof(CreatFloor)), f => ((CreatFloor)f).transform.position.x);
			Assert.Equal(new[] { -500f, 0, 1200, 2400, 3600 }, floors);
			Assert.Contains(Object.FindObjectsOfType(typeof(CreatCoins)), c => ((CreatCoins)c).transform.position.x == 4100);
			int coins = GlobalManager.instance.playerInfoController.GetCoin();

			// Tapping the pause object's screen ends the run with the endless result, result_less,
			// and not result_lose.
			Click(Child(pause, "screen"));
			Assert.True(Host.RunUntil(() => GameObject.Find("result_less") != null, 300));
			Assert.Null(GameObject.Find("result_lose"));
			int distance = RunDistant.GetRunDistant();
			Assert.True(distance > 30);
			GameOver_Endless end = GameObject.Find("result_less").GetComponent<GameOver_Endless>();
			// After three seconds the labels show the distance and the gold for score 0, and the
			// wallet has gained exactly that gold: coins + paid.
			Host.RunSeconds(3);
			Assert.Equal(distance.ToString(), end.lb_less_distance.text);
			int paid = PlayerScore.GetGold(PlayerScore.GetScore(0));
			Assert.Equal(paid.ToString(), end.lb_less_point.text);
			Assert.Equal(coins + paid, GlobalManager.instance.playerInfoController.GetCoin());
			GameOver_Endless_GUI cards = end.GetComponent<GameOver_Endless_GUI>();
			// The player ranks second, between Carol's 1000 and Bob's 12, so Bob's card gets
			// rank_3 and Carol's gets rank_1.
			Assert.Equal(distance + "M", Field(Field(cards, "user"), "distance"));
			Assert.Equal("rank_2", ((Texture2D)Field(Field(cards, "user"), "rankImage")).name);
			Assert.Equal("Bob Jumper", Field(Field(cards, "friend1"), "name"));
			Assert.Equal("rank_3", ((Texture2D)Field(Field(cards, "friend1"), "rankImage")).name);
			Assert.Equal("rank_1", ((Texture2D)Field(Field(cards, "friend2"), "rankImage")).name);

			// The upload reaches the server asynchronously, so the test waits for a record under
			// Me, checked under the server's lock.
			Assert.True(Await(() => { lock (server.Sync) return server.Records.Exists(r => r.UserId == Me); }));
			GameServer.Record mine = server.Records.Find(r => r.UserId == Me);
			Assert.Equal("el1", mine.Map);
			Assert.Contains("<rundistant>" + distance + "</rundistant>", mine.Content);
			Assert.Contains(",y</opera>", mine.Content);

			// Again: the next map runs only its own friends.
			Click(Child(end.gameObject, "btn3/again"));
			Application.LoadLevel(GlobelMember.LoadScene);
			Host.RunFrames(1);
			Scene();
			Host.RunFrames(1);
			// On el2 only Alexandrina's record applies, so she is the single friend listed.
			Assert.Equal(Alexandrina, Assert.Single(GlobelMember.playerList).id);
			Assert.NotNull(Ghost(Alexandrina));
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void GlobelMapHandsOutTheMapsInOrderThenAtRandomAndEveryMapItCanHandOutHasItsListOfSegments()
		{
			// Every map from el0 to el300 lists at least one segment, each listed segment loads,
			// and so does the default segment.
			for (int i = 0; i <= 300; i++)
			{
				System.Xml.XmlNodeList list = XmlIO.LoadXML("Xml/Endless", "el" + i).SelectSingleNode("root").ChildNodes;
				Assert.True(list.Count > 0, "el" + i);
				foreach (System.Xml.XmlElement m in list)
					Assert.NotNull(XmlIO.LoadXML("Xml/Endless/Segment", m.InnerText));
			}
			Assert.NotNull(XmlIO.LoadXML("Xml/Endless/Segment", "default"));

			// Maps come out in order and the index survives a restart: el1 and el2, then el3 after
			// RestartGame.
			Assert.Equal("el1", GlobelMember.map.getNextMapName_fivemap());
			Assert.Equal("el2", GlobelMember.map.getNextMapName_fivemap());
			RestartGame();
			Assert.Equal("el3", GlobelMember.map.getNextMapName_fivemap());
			// Starting from index 298 gives el299 and el300. After that, 6000 draws must all fall
			// between 1 and 300 and must include 300.
			PlayerPrefs.SetInt("CurMapIndex", 298);
			RestartGame();
			Assert.Equal("el299", GlobelMember.map.getNextMapName_fivemap());
			Assert.Equal("el300", GlobelMember.map.getNextMapName_fivemap());
			System.Collections.Generic.HashSet<int> drawn = new System.Collections.Generic.HashSet<int>();
			for (int i = 0; i < 6000; i++)
				drawn.Add(int.Parse(GlobelMember.map.getNextMapName_fivemap().Substring(2)));
			Assert.All(drawn, n => Assert.InRange(n, 1, 300));
			Assert.Contains(300, drawn);
		}

		[Fact]
		public void TheFriendsCopiesOfTheSlowToolAndTheShoesGoOnceTheCameraHasPassedThem()
		{
			PlayerPrefs.SetInt("CurMapIndex", 3);
			SignIn(Record(Bob, LongRun, "el4"));
			Endless();
			Assert.Equal("el4", GlobelMember.LoadedEL);
			// These are the runner's copies and Bob's: two of each appear, and all four are gone
			// within 300 frames once the camera has passed them.
			Assert.True(Run(() => Object.FindObjectsOfType(typeof(SlowAction)).Length == 2 && Object.FindObjectsOfType(typeof(ShoesSpeedUp)).Length == 2, 60));
			Assert.True(Run(() => Object.FindObjectsOfType(typeof(SlowAction)).Length + Object.FindObjectsOfType(typeof(ShoesSpeedUp)).Length == 0, 300));
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void ASecondMagnetKeepsPullingAfterTheFirstOnesTimeRunsOut()
		{
			PlayerPrefs.SetInt("CurMapIndex", 3);
			Endless();
			float first = 0;
			int taken = 0;
			// Takes each magnet the runner has reached and notes the time of the first, until two
			// are taken.
			Assert.True(Run(() =>
			{
				foreach (CiTie magnet in Object.FindObjectsOfType(typeof(CiTie)))
					if (magnet.transform.position.x <= bodhi.transform.position.x)
					{
						magnet.SendMessage("OnTriggerEnter", bodhi.GetComponent<Collider>());
						if (taken++ == 0) first = Time.time;
					}
				return taken == 2;
			}, 90));
			// currAtt of shop item 1 serves as the first magnet's duration; 0.2 seconds past it,
			// the runner must still have iscitieOn set.
			float magnetTime = GlobalManager.instance.shopController.GetShopModeByShopId(1).currAtt;
			Assert.True(Run(() => Time.time > first + magnetTime + 0.2f, 300));
			Assert.True((bool)Field(bodhi.GetComponent<BodhiControl>(), "iscitieOn"));
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void TheSoloButtonHidesTheFriendsAndShowsThemAgainAndGoesWithTheGameOver()
		{
			SignIn(Record(Bob, "<root><opera>30,3000_60,y</opera></root>"));
			Endless();
			Host.RunFrames(2);
			GameObject solo = GameObject.Find("Prefab_SoloButton(Clone)");
			GameObject button = Child(solo, "Panel/Button");
			Assert.False(button.activeSelf);
			NewFingerControl ghost = Ghost();
			// The button starts hidden and shows within 60 frames of the run.
			Assert.True(Run(() => button.activeSelf, 60));
			Assert.Equal("Bob Jumper", Field(ghost.GetComponent<NPC>(), "userName"));
			Assert.True(ghost.GetComponent<LineRenderer>().enabled);
			Assert.Equal("solo_hide_en", button.GetComponent<UISprite>().spriteName);

			Click(button);
			Assert.True(UserTempData.isWearInvisibilityCloak);
			Assert.Equal("solo_show_en", button.GetComponent<UISprite>().spriteName);
			Assert.False(Child(ghost.gameObject, "Shadow").activeSelf);
			Assert.False(ghost.GetComponent<LineRenderer>().enabled);
			Assert.False(ghost.GetComponent<NPC>().enabled);
			Assert.True(Child(bodhi, "Shadow").activeSelf);
			// A second click straight after is ignored, and the friends stay hidden.
			Click(button);
			Assert.True(UserTempData.isWearInvisibilityCloak);

			// 0.6 seconds later a click takes effect: it shows the friends again and restores the
			// hide sprite, the shadow and the NPC.
			Host.RunSeconds(0.6f);
			Click(button);
			Assert.False(UserTempData.isWearInvisibilityCloak);
			Assert.Equal("solo_hide_en", button.GetComponent<UISprite>().spriteName);
			Assert.True(Child(ghost.gameObject, "Shadow").activeSelf);
			Assert.True(ghost.GetComponent<NPC>().enabled);

			NotificationCenter.DefaultCenter.PostNotification(null, "GameOver");
			Host.RunFrames(1);
			Assert.True(solo == null);
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void ATappedCollectionCardIsCountedUnderItsPicturesPath()
		{
			Endless();
			// The card gets the collider, the renderer and the CollectionEffect child it uses, is
			// woken, then activated.
			CollectionControl card = Make<CollectionControl>("Collection");
			card.gameObject.AddComponent<BoxCollider>();
			card.gameObject.AddComponent<MeshRenderer>();
			Kid(card.gameObject, "CollectionEffect");
			Wake(card);
			Host.RunFrames(1);
			card.gameObject.SetActive(true);
			Host.PressKey(KeyCode.X);
			Host.RunFrames(1);
			card.SendMessage("OnMouseDown");
			// One tap counts one card under the first of the player's collections.
			Assert.Equal(1, Collection.GetCollectionCount(Collection.GetMyCollections()[0]));
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void AFriendStepsOutAtTheEndOfItsWorldAndGoesOnFromThereInTheNextOne()
		{
			// Index 2 makes el3 the map, and Bob's record is for el3, with two opera entries.
			PlayerPrefs.SetInt("CurMapIndex", 2);
			SignIn(Record(Bob, "<root><rundistant>30</rundistant><opera>0.3,300_60,y</opera><opera>0.2,100_60,c</opera></root>", "el3"));
			Endless();
			Host.RunFrames(1);
			NewFingerControl ghost = Ghost();
			// At the end of the first world the ghost is deactivated, not destroyed: it sits at
			// opera index 1, is not dead, and no death notice is shown.
			Assert.True(Run(() => !ghost.gameObject.activeSelf, 30));
			Assert.True(ghost != null);
			Assert.Equal(1, UserTempData.GetOperateIndex(Bob));
			Assert.False(UserTempData.IsPlayerDead(Bob));
			Assert.Null(GameObject.Find("Prefab_DeathFriendInfo(Clone)"));

			loaded = null;
			// Within 150 frames the run moves to the next world, level c0, where the ghost picks
			// up at index 1 and dies within 15 frames, this time with the notice.
			Assert.True(Run(() => loaded == "MainGame3D", 150));
			Host.RunFrames(1);
			Assert.Equal("c0", GlobelMember.LoadedLevel);
			Scene();
			Host.RunFrames(1);
			ghost = Ghost();
			Assert.Equal(1, ghost.info.operaRecordsIndex);
			Assert.True(Run(() => ghost == null, 15));
			Assert.True(UserTempData.IsPlayerDead(Bob));
			Assert.NotNull(GameObject.Find("Prefab_DeathFriendInfo(Clone)"));
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void TheThirdMapGoesDownItsHoleIntoTheCaveAndUpByItsUFOIntoSpaceAndOutOfEachThroughItsTransmit()
		{
			PlayerPrefs.SetInt("CurMapIndex", 2);
			Endless();
			Assert.Equal("el3", GlobelMember.LoadedEL);
			// From el3 the runner passes through worlds c, y, u and back to y. Each is a fresh
			// MainGame3D load whose level is the world's letter and 0, and Scene rebuilds it each
			// time.
			foreach (string world in new[] { "c", "y", "u", "y" })
			{
				loaded = null;
				Assert.True(Run(() => loaded == "MainGame3D", 150), world);
				Host.RunFrames(1);
				Assert.Equal(world + "0", GlobelMember.LoadedLevel);
				Scene();
			}
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void TheEndRanksTiedFriendsTogetherAndAgainPlaysTheNextPlannedMapWhileHomeGoesToTheMenu()
		{
			SignIn(Record(Bob, LongRun), Record(Alexandrina, LongRun));
			Endless();
			// The runner passes x 300 before the run ends, against two friends who both ran 1000.
			Assert.True(Run(() => bodhi.transform.position.x > 300, 60));
			Click(Child(pause, "screen"));
			Assert.True(Host.RunUntil(() => GameObject.Find("result_less") != null, 300));
			Host.RunFrames(1);
			GameObject end = GameObject.Find("result_less");
			GameOver_Endless_GUI cards = end.GetComponent<GameOver_Endless_GUI>();
			// Names over ten letters are cut to ten and a dot, as Alexandrina becomes Alexandrin.
			// The two friends tied at 1000 share rank_1, the player takes rank_3, and there is no
			// third friend card.
			Assert.Equal("Alice Runn.", Field(Field(cards, "user"), "name"));
			Assert.Equal("rank_3", ((Texture2D)Field(Field(cards, "user"), "rankImage")).name);
			Assert.Equal("rank_1", ((Texture2D)Field(Field(cards, "friend1"), "rankImage")).name);
			Assert.Equal("rank_1", ((Texture2D)Field(Field(cards, "friend2"), "rankImage")).name);
			Assert.Equal("Alexandrin.", Field(Field(cards, "friend2"), "name"));
			Assert.Equal("1000M", Field(Field(cards, "friend2"), "distance"));
			Assert.Null(Field(cards, "friend3"));

			// Again plans el2, the next map, keeps MainGame3D as the scene and resets the distance
			// to 0. Home then switches the scene to MainMenu, loaded through GameLoadingScene.
			Click(Child(end, "btn3/again"));
			Assert.Equal("el2", GlobelMember.LoadedLevel);
			Assert.Equal("el2", GlobelMember.LoadLevel_Endless);
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
			Assert.Equal(0, RunDistant.GetRunDistant());
			Click(Child(end, "btn3/home"));
			Assert.Equal("MainMenu", GlobelMember.LoadScene);
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
		}
	

		[Fact]
		public void EveryEndScreenGivesItsFriendsDifferentPictures()
		{
			SignIn(Record(Bob, LongRun), Record(Carol, LongRun), Record(Alexandrina, LongRun));
			Endless();
			// Four end screens are shown in turn, each destroyed before the next, and every one
			// must give its three friend cards three different images.
			for (int screen = 0; screen < 4; screen++)
			{
				GameObject view = Spawn("2dUI/Prefab/Prefab_GameOver");
				view.GetComponent<UIGameOver>().showView(gameOverType.endless, null);
				Host.RunFrames(1);
				GameOver_Endless_GUI cards = view.GetComponentInChildren<GameOver_Endless_GUI>();
				string[] pictures = System.Array.ConvertAll(new[] { "friend1", "friend2", "friend3" }, f => ((Texture2D)Field(Field(cards, f), "image")).name);
				Assert.Equal(3, new System.Collections.Generic.HashSet<string>(pictures).Count);
				Object.Destroy(view);
				Host.RunFrames(1);
			}
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}
	}
}
