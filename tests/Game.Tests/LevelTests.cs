using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A career level, pause, save-me and the tutorial. The test makes what the MainGame3D and NewPlayerManual
	/// scenes hold (the runner from its prefab, the camera, the pause object, the UI anchor, the relive control)
	/// and delivers the taps, landings and triggers that physics would.
	/// </summary>
	public class LevelTests : GameTest
	{
		protected GameObject bodhi, pause, anchor;
		protected MainGameControl game;
		protected NewReliveControl relive;
		protected UILabel coins;
		protected string loaded;

		protected static GameObject Kid(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		protected static GameObject Button(GameObject parent, string name, GameObject target, string handler)
		{
			UIButtonMessage b = Kid(parent, name).AddComponent<UIButtonMessage>();
			b.target = target;
			b.functionName = handler;
			return b.gameObject;
		}

		/// <summary>The career tile's part (the level's name), then the scene's objects.</summary>
		protected void Play(string level, string scene = "MainGame3D")
		{
			Host.LevelLoaded += l => loaded = l;
			GlobelMember.LoadedLevel = level;
			Application.LoadLevel(scene);
			Host.RunFrames(1);

			bodhi = Spawn("Bodhi");
			bodhi.name = "Bodhi";
			bodhi.transform.position = new Vector3(0, 60, 43.11243f);

			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			cam.AddComponent<BGAControler>();
			CameraMoveControl follow = cam.AddComponent<CameraMoveControl>();
			follow.jumpLimited = 300;
			follow.fallLimited = -100;

			GameObject root = new GameObject("UI Root");
			GamePauseControl p = Make<GamePauseControl>("Prefab_GamePause");
			pause = p.gameObject;
			pause.transform.parent = root.transform;
			p.PausePanel_career = Kid(pause, "career").transform;
			p.PausePanel_endless = Kid(pause, "endless").transform;
			p.sp_star = Kid(pause, "star");
			p.go_point = Kid(pause, "point");
			p.go_Stop = Button(pause, "stop", pause, "btnPause");
			p.btnListArr = new UIImageButton[0];
			p.btnList = new UIButton[0];
			GameObject panel = p.PausePanel_career.gameObject;
			Button(panel, "resume", pause, "btnGoOn");
			Button(panel, "retry", pause, "btnRetry");
			Button(panel, "home", pause, "btnHome");
			Button(pause, "screen", pause, "btn_screenClick");

			GameUIController ui = Make<GameUIController>("Anchor  Center Controller");
			anchor = ui.gameObject;
			anchor.transform.parent = root.transform;
			ui.pauseControl = pause;

			GameObject sound = new GameObject("GameOverSound");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<GameOverSoundManage>();
			new GameObject("_IOSDoor").AddComponent<IOSDoor>();
			relive = new GameObject("ReliveControl").AddComponent<NewReliveControl>();

			game = Make<MainGameControl>("MainGameControl");
			game.tag = "GameController";
			coins = Kid(root, "coins").AddComponent<UILabel>();
			game.coins = coins;
			game.panelPause = pause;
			Wake(p);
			Wake(ui);
			Wake(game);
		}

		/// <summary>Physics' part: the runner touches the level's ground.</summary>
		protected void Land()
		{
			bodhi.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("groundcollider").GetComponent<Collider>()));
		}

		protected bodhiRunState State { get { return bodhi.GetComponent<BodhiControl>().theRunState; } }

		/// <summary>Runs on the ground, meeting each coin it passes, until the condition holds.</summary>
		protected bool RunUntil(System.Func<bool> done, int frames)
		{
			return Host.RunUntil(() =>
			{
				if (bodhi.GetComponent<Rigidbody>().velocity.y < 0) Land();
				foreach (GameObject c in GameObject.FindGameObjectsWithTag("coin"))
					if (c.transform.position.x <= bodhi.transform.position.x) c.SendMessage("OnTriggerEnter", bodhi.GetComponent<Collider>());
				return done();
			}, frames);
		}

		/// <summary>Waits for the camera's fade-in to show the pause button, and taps it.</summary>
		protected void PauseButton()
		{
			GameObject stop = Child(pause, "stop");
			Assert.True(RunUntil(() => stop.activeSelf && State == bodhiRunState.run, 90));
			Click(stop);
		}

		protected CareerMode Career(string level) { return GlobalManager.instance.careerController.GetCareerModeByName(level); }

		[Fact]
		public void J5_ATapJumpsCoinsAndDistanceScoreAndTheEndShowsTheStarsAndUnlocksTheNextLevel()
		{
			Play("y1");
			Host.RunFrames(2);
			Assert.Equal(20, Object.FindObjectsOfType(typeof(CreatCoins)).Length);
			Assert.Equal(new Vector3(4600, 0, 43.11243f), GameObject.Find("EndPoint").transform.position);
			Assert.Equal("0/100", coins.text);

			Land();
			Click(Child(pause, "screen"));
			Assert.Equal(bodhiRunState.jumpUp, State);
			Assert.Single(GlobelMember.player.operaRecords);
			Host.RunFrames(3);
			Assert.True(bodhi.transform.position.y > 60);

			Assert.True(RunUntil(() => GameObject.Find("result_win") != null, 600));
			Assert.Equal("100/100", coins.text);
			Assert.True(GlobelMember.GameScore >= 40);
			RunUntil(() => false, 90);
			GameOver_Win win = GameObject.Find("result_win").GetComponent<GameOver_Win>();
			Assert.Equal("100/100", win.lb_coin.text);
			Assert.All(win.startPos, s => Assert.True(s.activeSelf));
			Assert.Equal(3, Career("y1").starlevel);
			Assert.Equal(-1, Career("y2").starlevel);
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void J5_AFallShowsTheFailedScreenWhoseRetryAndHomeLoadTheirScenes()
		{
			Play("y1");
			Host.RunFrames(2);
			Land();
			Click(Child(pause, "screen"));

			Assert.True(Host.RunUntil(() => GameObject.Find("result_lose") != null, 300));
			Assert.Equal(bodhiRunState.die, State);
			Assert.Null(GameObject.Find("result_win"));
			Assert.False(pause.activeSelf);
			Assert.Equal(-2, Career("y2").starlevel);
			GameObject lose = GameObject.Find("result_lose");
			Click(Child(lose, "again"));
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
			Click(Child(lose, "menu"));
			Assert.Equal("MainMenu", GlobelMember.LoadScene);
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void FewerCoinsGiveFewerStarsAndTheLastLevelOfAWorldOffersNoNext()
		{
			Play("y6");
			Host.RunFrames(2);
			int left = 10;
			Assert.True(RunUntil(() =>
			{
				GameObject c = GameObject.FindGameObjectWithTag("coin");
				if (left > 0 && c != null) { Object.Destroy(c.transform.parent.gameObject); left--; }
				return GameObject.Find("result_win") != null;
			}, 900));
			Host.RunFrames(1);

			GameOver_Win win = GameObject.Find("result_win").GetComponent<GameOver_Win>();
			Assert.Equal("320/330", win.lb_coin.text);
			Assert.Equal(2, Career("y6").starlevel);
			Assert.False(win.go_btn4.activeSelf);
			Assert.True(win.go_btn3.activeSelf);
		}

		[Fact]
		public void NextStartsTheFollowingLevel()
		{
			Play("e1");
			Host.RunFrames(2);
			Assert.True(RunUntil(() => GameObject.Find("result_win") != null, 900));
			Host.RunFrames(1);
			GameObject win = GameObject.Find("result_win");
			Assert.True(Child(win, "btn4").activeSelf);
			Click(Child(win, "btn4/next"));
			Assert.Equal("e2", GlobelMember.LoadedLevel);
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
		}

		[Fact]
		public void TheSecondTapInTheAirJumpsTwiceAndATapWhilePausedOrAThirdIsIgnored()
		{
			Play("y1");
			Host.RunFrames(2);
			Land();
			GameObject screen = Child(pause, "screen");
			Click(screen);
			Host.RunFrames(2);
			Click(screen);
			Assert.Equal(bodhiRunState.jumpTwoUp, State);
			Host.RunFrames(2);
			Click(screen);
			Assert.Equal(bodhiRunState.jumpTwoUp, State);

			PauseButton();
			Click(screen);
			Assert.Equal(bodhiRunState.run, State);
		}

		[Fact]
		public void J6_PauseStopsTimeAndMutesAndResumeRetryAndHomeDoWhatTheySay()
		{
			Play("y1");
			Host.RunFrames(2);
			Land();
			PauseButton();
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(game.IsGamePause());
			float x = bodhi.transform.position.x;
			Host.RunFrames(10);
			Assert.Equal(x, bodhi.transform.position.x);

			Click(Child(pause, "career/resume"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1f, AudioListener.volume);
			Host.RunFrames(2);
			Assert.True(bodhi.transform.position.x > x);

			PauseButton();
			Click(Child(pause, "career/retry"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("MainGame3D", GlobelMember.LoadScene);
			Click(Child(pause, "career/home"));
			Assert.Equal("MainMenu", GlobelMember.LoadScene);
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
		}

		[Fact]
		public void TheOlderPauseButtonsStopAndResumeThroughTheSameNotifications()
		{
			Play("y1");
			Pause old = new GameObject("OldPause").AddComponent<Pause>();
			GameObject stop = Button(old.gameObject, "Pause", old.gameObject, "PauseGame");
			GameObject go = Button(old.gameObject, "Continue", old.gameObject, "ResumeGame");
			stop.AddComponent<BoxCollider>();
			go.AddComponent<BoxCollider>().enabled = false;
			Host.RunFrames(2);

			Click(stop);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(go.GetComponent<Collider>().enabled);
			Assert.False(stop.GetComponent<Collider>().enabled);
			Click(go);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(game.IsGamePause());
			Assert.True(stop.GetComponent<Collider>().enabled);
		}
	}
}
