/*
 * Checks the developers' tools: canned social replies, a picture loader, a test-level back door, a
 * level-button GUI, the box tool's timed offers, and the XML and JSON readers. Each test builds
 * the objects it needs by hand. Level loads are seen through the LevelLoaded handler, which is
 * hooked in the constructor and unhooked in Dispose so it ends with the test. Files the tests
 * create are removed in finally blocks.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game.Tests.OlderScreensTests;

namespace Game.Tests
{
	/// <summary>J23: the developers' test tools.</summary>
	public class TestToolsTests : GameTest
	{
		string loaded;

		public TestToolsTests() { Host.LevelLoaded += Loaded; }
		public override void Dispose() { Host.LevelLoaded -= Loaded; base.Dispose(); }
		void Loaded(string level) { loaded = level; }

		[Fact]
		public void J23_CannedSocialRepliesLogInAndOutAPictureLoadsAndTheLevelButtonsAndBackDoorPick()
		{
			GameServer server = StartServer();
			Under(null, "_IOSDoor", typeof(xSocialMonitor));
			// The canned type-2 login logs in a player named AAAA and registers that player with
			// the server as user 1111.
			xTestData.exLoginIn("2");
			Assert.True(xSocialManager.instance.playerController.isOK());
			Assert.Equal("2", xSocialManager.instance.playerController.getPlayerModel().type);
			Assert.Equal("AAAA", PlayerPrefs.GetString("xPlayerName"));
			Assert.True(Await(() => server.Users.Exists(u => u.UserId == "1111" && u.Name == "AAAA")));
			xTestData.exLoadUserFriendList();
			Assert.True(Logged("---downRecord--True"));
			xTestData.exShareInfo("Weibo", "ran 300m", "http://images.example/avatar/1");
			Assert.True(Logged("ran 300m"));
			xTestData.exLogout();
			Assert.False(xSocialManager.instance.playerController.isOK());
			Assert.Equal(0, PlayerPrefs.GetInt("xloginState"));

			TestWWW pic = Make<TestWWW>("pic");
			pic.logo = Under(null, "logo", typeof(UITexture)).GetComponent<UITexture>();
			Wake(pic);
			Assert.True(Await(() => pic.logo.mainTexture != null));
			Assert.Contains(server.Requests, r => r.Path == "/avatar/1");

			Assert.False(TestBackDoor.CheckTestLevel("no_such_level"));
			// An unknown level is refused, and testLevelName reads c_m_5.
			Assert.Equal("c_m_5", TestBackDoor.testLevelName);
			string dir = Application.streamingAssetsPath + "/Xml/Endless/Generate", file = dir + "/t_lv_1.xml";
			// made records whether the directory was absent, so the finally block deletes a
			// directory only if this test created it.
			bool made = !Directory.Exists(dir);
			try
			{
				Directory.CreateDirectory(dir);
				File.WriteAllText(file, "<level/>");
				Assert.True(TestBackDoor.CheckTestLevel("t_lv_1"));
				Assert.Equal("t_lv_1", TestBackDoor.testLevelName);
			}
			finally
			{
				File.Delete(file);
				if (made) Directory.Delete(dir);
			}

			Under(null, "gui", typeof(LevelGUI));
			Host.RunFrames(1);
			// The cave button loads ChoosePart.
			Host.ClickGui("cave");
			Host.RunFrames(1);
			Assert.Equal("ChoosePart", loaded);
		}

		[Fact]
		public void BoxToolRerollsItsOfferEveryThreeSecondsAndATakenToolDropsABoxAboveTheRunner()
		{
			GameObject runner = Under(null, "runner");
			runner.tag = "Player";
			runner.transform.position = new Vector3(250, 0, 0);
			BoxTool tool = Make<BoxTool>("tool");
			tool.box = Under(null, "box");
			tool.GUIrock = Under(null, "rockIcon");
			tool.GUIErase = Under(null, "eraseIcon");
			Wake(tool);
			// There is no offer before three seconds; just after three, the offer is rock or
			// erase, and no icon appears in this scene.
			Host.RunSeconds(2.9f);
			Assert.Equal("nun", tool.disPlayTool);
			Host.RunSeconds(0.2f);
			Assert.Contains(tool.disPlayTool, new[] { "rock", "erase" });
			Assert.Null(GameObject.Find("rockIcon(Clone)") ?? GameObject.Find("eraseIcon(Clone)"));
			tool.AddTool(2);
			Assert.Equal("nun", tool.disPlayTool);
			// Taking a tool clears the offer and drops a box 100 units above the runner at (250,
			// 0, 0).
			Assert.Equal(new Vector3(250, 100, 0), GameObject.Find("box(Clone)").transform.position);

			// In MainGameCreat, the offer's icon appears at a fixed position and is gone three
			// seconds later.
			Application.LoadLevel("MainGameCreat");
			Host.RunFrames(1);
			runner = Under(null, "runner");
			runner.tag = "Player";
			tool = Make<BoxTool>("tool");
			tool.GUIrock = Under(null, "rockIcon");
			tool.GUIErase = Under(null, "eraseIcon");
			Wake(tool);
			Host.RunSeconds(3.1f);
			GameObject icon = GameObject.Find(tool.disPlayTool + "Icon(Clone)");
			Assert.Equal(new Vector3(-464.4835f, 234.6712f, 0), icon.transform.position);
			Host.RunSeconds(3f);
			Assert.True(icon == null);
		}

		[Fact]
		public void LoadXmlMapsEachPositionToItsKindCarryingMissingValuesAndTheJsonToolParses()
		{
			string file = Application.dataPath + "/my.xml";
			try
			{
				// The second object has no y or z, so it takes 2 and 3 from the first object,
				// giving the key (5, 2, 3).
				File.WriteAllText(file, "<level><o><x>1</x><y>2</y><z>3</z><kind>4</kind></o><o><x>5</x><kind>6</kind></o></level>");
				LoadXml xml = Under(null, "xml", typeof(LoadXml)).GetComponent<LoadXml>();
				Assert.Equal(2, xml.objectPosition.Count);
				Assert.Equal(4, xml.objectPosition[new Vector3(1, 2, 3)]);
				Assert.Equal(6, xml.objectPosition[new Vector3(5, 2, 3)]);
			}
			finally
			{
				File.Delete(file);
			}
			// Without the file, the map is empty.
			Assert.Empty(Under(null, "none", typeof(LoadXml)).GetComponent<LoadXml>().objectPosition);

			TestJumsceneTwo json = Under(null, "json", typeof(TestJumsceneTwo)).GetComponent<TestJumsceneTwo>();
			Host.RunFrames(1);
			// Both a true result carrying records and a false result must parse without an
			// exception being logged.
			json.analyzeAndSaveFriendData_byResult("{\"result\":\"true\",\"output\":[{\"game_id\":\"el1\",\"record\":[{\"user_id\":1}]}]}");
			json.analyzeAndSaveFriendData_byResult("{\"result\":\"false\"}");
			Assert.False(Logged("Exception"));
		}
	}
}
