/*
 * Tests the settings, about and version-check screens and the saved values, language and text they
 * change. Each menu test builds the menu through MenuScene, clicks or presses Escape, runs frames
 * and then checks views, labels and PlayerInfoController. The version tests start a server and
 * poll with RunUntilAnswered, because its answers arrive in real time rather than on a given
 * frame.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J13 settings, J17 about, J18 version check.</summary>
	public class MenuSettingsTests : MenuScene
	{
		/// <summary>
		/// Read each time it is used, so it always follows the current GlobalManager instance.
		/// </summary>
		static PlayerInfoController Info { get { return GlobalManager.instance.playerInfoController; } }

		/// <summary>Frames until the condition holds, waiting for the web stand-in's answers in real time.</summary>
		static bool RunUntilAnswered(System.Func<bool> condition)
		{
			// Tries at most 1000 times, sleeping 5 ms before each frame, which gives at least five
			// seconds of wall time. The last call checks once more, so a condition met on the
			// final frame still counts.
			for (int i = 0; i < 1000 && !condition(); i++)
			{
				System.Threading.Thread.Sleep(5);
				Host.RunFrames(1);
			}
			return condition();
		}

		[Fact]
		public void J13_HomeSettingsSwitchTheMenuToChineseAndSaveTheVolumesThatTheMusicFollows()
		{
			Info.SetIsStudy(false);
			Menu m = MainMenu();
			Click(m.settings);
			Host.RunFrames(1);
			GameObject setting = Child(m.root, "Prefab_HomeSetting(Clone)");
			HomeSettingView view = setting.GetComponent<HomeSettingView>();
			// The music slider starts at full volume, matching the saved value of 1 that is
			// checked later.
			Assert.Equal(1f, view.musicSlider.sliderValue);

			Click(Child(setting, "language"));
			Assert.Equal("s", GlobalManager.instance.languageController.Name);
			Assert.Equal("闯关模式", m.ui.careerTxt.text);
			Assert.Equal("商店", m.ui.shopTxt.text);
			Assert.Equal(-30f, view.languageBtn.transform.localPosition.x);

			view.musicSlider.sliderValue = 0.3f;
			view.soundSlider.sliderValue = 0.6f;
			// The slider changes the playing volume at once, but the saved value stays 1 until the
			// panel closes.
			Assert.Equal(0.3f, m.music.GetComponent<AudioSource>().volume, 3);
			Assert.Equal(1f, Info.GetMusicVol());
			Click(Child(setting, "closeBtn"));
			Host.RunFrames(2);
			// Unity's overloaded == reports a destroyed object as null, which is why this uses ==
			// rather than Assert.Null.
			Assert.True(setting == null);
			Assert.Equal(0.3f, Info.GetMusicVol(), 3);
			Assert.Equal(0.6f, Info.GetSoundVol(), 3);

			// With the study flag cleared, Escape on the bare menu opens the two-button quit
			// dialog.
			Escape();
			Assert.NotNull(Find(m.root, "Prefab_Dialog_TwoButton(Clone)"));
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J13_SoundsFollowTheSavedVolumesFromTheStartAndEscapeKeepsThem()
		{
			Info.SetMusicVol(0.8f);
			Info.SetSoundVol(0.1f);
			// Both volumes are saved before the restart, so the values below must come from
			// storage.
			RestartGame();
			Menu m = MainMenu();
			OstrichSound ostrich = Wake(Make<OstrichSound>("ostrich"));
			Host.RunFrames(1);
			// A sound created after the restart picks up the saved sound volume of 0.1.
			Assert.Equal(0.1f, ostrich.audio.volume, 3);
			Click(m.settings);
			Host.RunFrames(2);

			// Escape closes the settings panel and leaves both saved volumes as they were.
			Escape();
			Assert.Null(Find(m.root, "Prefab_HomeSetting(Clone)"));
			Assert.Equal(0.8f, Info.GetMusicVol(), 3);
			Assert.Equal(0.1f, Info.GetSoundVol(), 3);
		}

		[Fact]
		public void J13_GameSettingsTurnTraditionalChineseToEnglishAndCallBackOnOk()
		{
			GlobalManager.instance.languageController.Name = "t";
			GameObject ui = new GameObject("Anchor  Center Controller");
			int closed = 0;
			GlobalManager.instance.dialogController.showGameSetting(ui, () => closed++);
			Host.RunFrames(1);
			GameObject setting = Child(ui, "Prefab_GameSetting(Clone)");
			GameSettingView view = setting.GetComponent<GameSettingView>();
			Assert.Equal("確定", view.okLabel.text);
			// The language button sits at x = +30 for t and at -30 after the switch to s; the test
			// uses this to tell which side the toggle is on.
			Assert.Equal(30f, view.languageBtn.transform.localPosition.x);

			// The first click turns t into e and the second turns e into s.
			Click(Child(setting, "language"));
			Assert.Equal("e", GlobalManager.instance.languageController.Name);
			Assert.Equal("OK", view.okLabel.text);
			Click(Child(setting, "language"));
			Assert.Equal("s", GlobalManager.instance.languageController.Name);
			Assert.Equal(-30f, view.languageBtn.transform.localPosition.x);

			view.soundSlider.sliderValue = 0.2f;
			Click(Child(setting, "okBtn"));
			Host.RunFrames(1);
			Assert.Equal(1, closed);
			Assert.True(setting == null);
			Assert.Equal(0.2f, Info.GetSoundVol(), 3);
			// Only the sound slider moved, so music stays at its saved 1.
			Assert.Equal(1f, Info.GetMusicVol());
			Assert.Equal("s", Info.GetPlayerInfo().languageName);
			// Once the panel is closed, its label no longer follows language changes: it keeps the
			// text it had rather than turning to OK.
			GlobalManager.instance.languageController.Name = "e";
			Assert.Equal("确定", view.okLabel.text);
		}

		[Fact]
		public void J17_AboutScrollsItsTextFollowsTheLanguageAndEscapeClosesIt()
		{
			Info.SetIsStudy(false);
			Menu m = MainMenu();
			Click(m.about);
			Host.RunFrames(1);
			GameObject panel = Child(m.root, "Panel AboutMe(Clone)");
			AboutMeView about = panel.GetComponent<AboutMeView>();
			Assert.StartsWith("Run, jump", about._decTxt.text);
			Assert.Equal(about._decTxt.text, about._decCycleTxt.text);
			float y = about._dragObj.transform.localPosition.y;
			// One second of auto-scroll must lift the text by more than 50 units.
			Host.RunSeconds(1f);
			Assert.True(about._dragObj.transform.localPosition.y > y + 50f);

			GlobalManager.instance.languageController.Name = "s";
			Assert.StartsWith("在沙漠", about._decTxt.text);

			// The first Escape closes the about panel; the second reaches the menu and opens the
			// quit dialog.
			Escape();
			Assert.True(panel == null);
			Escape();
			Assert.NotNull(Find(m.root, "Prefab_Dialog_TwoButton(Clone)"));
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void J18_ANewerVersionShowsOnePromptWhoseYesOpensItsPage()
		{
			GameServer server = StartServer();
			// The server reports version 2, which triggers the prompt.
			server.Version = 2;
			VersionManage check = Wake(Make<VersionManage>("VersionManage"));
			Assert.True(RunUntilAnswered(() => GameObject.Find("Prefab_Version(Clone)") != null));
			GameObject prompt = GameObject.Find("Prefab_Version(Clone)");
			VersionView view = prompt.GetComponent<VersionView>();
			Assert.Equal(server.VersionTitle, view.titleLabel.text);
			Assert.Equal(server.VersionDec, view.contentLabel.text);
			// The first request carries appid, and it has no lang key because this test sets no
			// language.
			Assert.Equal("20001", server.VersionRequests[0]["appid"]);
			Assert.False(server.VersionRequests[0].ContainsKey("lang"));

			// Calling the pause handler with false acts as a resume and sends a second check; even
			// so, only one prompt may exist afterwards.
			check.SendMessage("OnApplicationPause", false);
			Assert.True(RunUntilAnswered(() => server.VersionRequests.Count == 2));
			Host.RunFrames(2);
			Assert.Single(Object.FindObjectsOfType(typeof(VersionView)));

			Click(Child(prompt, "Anchor center/offset/yesBtn"));
			Host.RunFrames(1);
			Assert.True(Logged("Application.OpenURL " + server.VersionUrl));
			Assert.True(prompt == null);
		}

		[Fact]
		public void J18_TheSameVersionShowsNothingAndAChineseGameAsksInChinese()
		{
			GameServer server = StartServer();
			GlobalManager.instance.languageController.Name = "s";
			Wake(Make<VersionManage>("VersionManage"));
			// Waits until the log shows an answer with version 0, then runs one more frame so a
			// prompt would have had time to appear.
			Assert.True(RunUntilAnswered(() => Logged("{\"version\":0,")));
			Host.RunFrames(1);

			// With language s, the request asks for lang cn.
			Assert.Equal("cn", server.VersionRequests[0]["lang"]);
			Assert.Null(GameObject.Find("Prefab_Version(Clone)"));
			Assert.False(Logged("Exception"));
		}
	}
}
