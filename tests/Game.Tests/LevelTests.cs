using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A career level, pause, save-me and the tutorial. The test makes what the MainGame3D and NewPlayerManual
	/// scenes hold (the runner, the camera, the pause object, the UI anchor, the relive control)
	/// and delivers the taps, landings and triggers that physics would.
	/// </summary>
	public class LevelTests : MainGameSceneTest
	{
		string loaded;

		/// <summary>The career tile's part (the level's name), then the scene's objects.</summary>
		void Play(string level, string scene = "MainGame3D")
		{
			Host.LevelLoaded += l => loaded = l;
			GlobelMember.LoadedLevel = level;
			Application.LoadLevel(scene);
			Host.RunFrames(1);
			Scene();
		}

		/// <summary>Physics' part: the runner touches the level's ground.</summary>
		void Land()
		{
			bodhi.transform.root.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("groundcollider").GetComponent<Collider>()));
		}

		bodhiRunState State { get { return bodhi.GetComponent<BodhiControl>().theRunState; } }

		/// <summary>Runs on the ground, meeting each coin it passes and each piece it runs into (not those it jumps over), until the condition holds.</summary>
		bool RunUntil(System.Func<bool> done, int frames)
		{
			float x = bodhi.transform.position.x;
			return Host.RunUntil(() =>
			{
				if (bodhi.transform.root.GetComponent<Rigidbody>().velocity.y < 0) Land();
				foreach (GameObject c in GameObject.FindGameObjectsWithTag("coin"))
					if (c.transform.position.x <= bodhi.transform.position.x) Touch(c);
				foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
					if (c.isTrigger && c.tag == "Untagged" && State == bodhiRunState.run && c.transform.position.x > x && c.transform.position.x <= bodhi.transform.position.x) Touch(c.gameObject);
				x = bodhi.transform.position.x;
				return done();
			}, frames);
		}

		/// <summary>Waits for the camera's fade-in to show the pause button, and taps it.</summary>
		void PauseButton()
		{
			GameObject stop = Child(pause, "stop");
			Assert.True(RunUntil(() => stop.activeSelf && State == bodhiRunState.run, 90));
			Click(stop);
		}

		CareerMode Career(string level) { return GlobalManager.instance.careerController.GetCareerModeByName(level); }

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

			float thorns = GameObject.Find("Brambles").transform.position.x;
			Assert.True(RunUntil(() =>
			{
				if (State == bodhiRunState.run && bodhi.transform.position.x > thorns - 200 && bodhi.transform.position.x < thorns) Click(Child(pause, "screen"));
				return GameObject.Find("result_win") != null;
			}, 600));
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
		public void J5_RunningIntoTheLevelsThornsShowsTheFailedScreenWhoseRetryAndHomeLoadTheirScenes()
		{
			Play("y1");
			Host.RunFrames(2);
			Land();

			Assert.True(RunUntil(() => GameObject.Find("result_lose") != null, 300));
			Assert.Equal(43, DeadInfo.GetDeadType());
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

		/// <summary>The runner jumps and misses the ground: with save-me on, the offer shows.</summary>
		GameSaveMe_saveme DieWithSaveMe()
		{
			Play("y1");
			relive.isDirectDead = false;
			Host.RunFrames(2);
			Land();
			Click(Child(pause, "screen"));
			Assert.True(Host.RunUntil(() => Object.FindObjectOfType(typeof(GameSaveMe_saveme)) != null, 300));
			Assert.Equal(bodhiRunState.die, State);
			return (GameSaveMe_saveme)Object.FindObjectOfType(typeof(GameSaveMe_saveme));
		}

		[Fact]
		public void J7_PayingDiamondsRevivesTheRunnerAboveTheNearestGroundAfterTheCount()
		{
			GlobalManager.instance.playerInfoController.SetDiamond(5);
			GameSaveMe_saveme offer = DieWithSaveMe();
			Assert.Equal("3", offer.lb_diamondCount.text);

			Click(Child(offer.gameObject, "panel_saveme/btn_SaveMe"));
			Assert.Equal(2, GlobalManager.instance.playerInfoController.GetDiamond());
			Host.RunFrames(1);
			Assert.True(offer == null);
			GameSaveMe_count count = (GameSaveMe_count)Object.FindObjectOfType(typeof(GameSaveMe_count));
			Assert.Equal("3", count.lb_threeCount.text);
			Host.RunSeconds(2.1f);
			Assert.Equal("1", count.lb_threeCount.text);
			Assert.Equal(bodhiRunState.die, State);

			Assert.True(Host.RunUntil(() => State == bodhiRunState.relive, 40));
			Vector3 at = bodhi.transform.position;
			Assert.Equal(500f, at.y);
			Assert.Contains(GameObject.FindGameObjectsWithTag("groundcollider"), g => g.transform.position.x == at.x);
			Assert.True(bodhi.GetComponent<BodhiControl>().justGo);
			Assert.True(RunUntil(() => State == bodhiRunState.run, 120));
			Host.RunSeconds(3);
			Assert.Null(GameObject.Find("result_lose"));
			GlobalManager.instance.globalEventController.SendBuyIosShopSucceedEvent("com.bodhirun.diamond1");
			Host.RunFrames(1);
			Assert.Null(Object.FindObjectOfType(typeof(GameSaveMe_count)));
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void J7_TooFewDiamondsGoToThePurchaseWhichStaysUnpaidAndTheRunEnds()
		{
			GameSaveMe_saveme offer = DieWithSaveMe();
			Click(Child(offer.gameObject, "panel_saveme/btn_SaveMe"));
			DialogOneButtonView bank = (DialogOneButtonView)Object.FindObjectOfType(typeof(DialogOneButtonView));
			Assert.Equal(Text(71), bank.contentLabel.text);
			Assert.False(offer.panel_saveme.activeSelf);

			Click(bank.okLabel.transform.parent.gameObject);
			Assert.Equal(new[] { "com.bodhirun.diamond1" }, Android.Activity.Purchases);
			Assert.True(Host.RunUntil(() => GameObject.Find("result_lose") != null, 120));
			Assert.Equal(0, GlobalManager.instance.playerInfoController.GetDiamond());
			Assert.Equal(bodhiRunState.die, State);
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void AnOfferLeftAloneRunsOutAndEndsTheRun()
		{
			GlobalManager.instance.playerInfoController.SetDiamond(5);
			GameSaveMe_saveme offer = DieWithSaveMe();
			Host.RunSeconds(2.5f);
			Assert.True(offer.slider.sliderValue < 0.25f);
			Assert.True(Host.RunUntil(() => GameObject.Find("result_lose") != null, 60));
			Assert.True(offer == null);
			Assert.Equal(5, GlobalManager.instance.playerInfoController.GetDiamond());
		}

		/// <summary>The NewPlayerManual scene: the level scene's objects and the tutorial's control and UI.</summary>
		NewPlayerManualControl Tutorial()
		{
			Play("y1", "NewPlayerManual");
			NewPlayerManualControl m = new GameObject("NewPlayerManualControl").AddComponent<NewPlayerManualControl>();
			PlayerManualUI ui = m.gameObject.AddComponent<PlayerManualUI>();
			m.Manual = Kid(m.gameObject, "Manual");
			m.manualText = Kid(m.Manual, "text").AddComponent<UILabel>();
			m.UIBackground = Kid(m.gameObject, "bg");
			m.Hand = Kid(m.gameObject, "hand");
			m.finishText = Kid(m.gameObject, "finish").AddComponent<UILabel>();
			m.continueText = Kid(m.gameObject, "continueText").AddComponent<UILabel>();
			m.continueButton = Button(m.gameObject, "continue", m.gameObject, "pm_FinishedNewPlayerManual");
			m.continueButton.SetActive(false);
			ui.pm_SaveMeButton = Button(m.gameObject, "saveme", m.gameObject, "pm_SaveMeEvent");
			ui.pm_SaveMeButton.SetActive(false);
			Host.RunFrames(2);
			return m;
		}

		string Text(int id) { return GlobalManager.instance.languageController.GetLanguageByID(id); }

		[Fact]
		public void J9_TheTutorialShowsItsStepsInOrderAndFinishingMarksItDone()
		{
			NewPlayerManualControl m = Tutorial();
			Assert.Equal("y0n", GlobelMember.LoadedLevel);
			Land();

			Assert.True(RunUntil(() => Time.timeScale == 0, 60));
			Assert.Equal(Text(60), m.manualText.text);
			Assert.True(m.Manual.activeSelf);
			Click(Child(pause, "screen"));
			Assert.Equal(bodhiRunState.run, State);
			Host.Tap(Vector2.zero);
			Host.RunFrames(1);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(bodhiRunState.jumpUp, State);
			Assert.False(m.Manual.activeSelf);

			Assert.True(RunUntil(() => Time.timeScale == 0, 60));
			Assert.Equal(Text(61), m.manualText.text);
			Host.Tap(Vector2.zero);
			Assert.True(Host.RunUntil(() => State == bodhiRunState.jumpDown, 30));
			Host.Tap(Vector2.zero);
			Host.RunFrames(1);
			Assert.Equal(bodhiRunState.jumpUp, State);

			Assert.True(GlobalManager.instance.playerInfoController.GetIsStudy());
			Assert.True(RunUntil(() => m.continueButton.activeSelf, 60));
			Assert.Equal(Text(77), m.finishText.text);
			Assert.False(GlobalManager.instance.playerInfoController.GetIsStudy());
			Click(m.continueButton);
			Assert.Equal("MainMenu", GlobelMember.LoadScene);
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
			RestartGame();
			Assert.False(GlobalManager.instance.playerInfoController.GetIsStudy());
		}

		[Fact]
		public void ADeathInTheTutorialOffersAFreeSaveMeBackBeforeTheLastRelivePoint()
		{
			NewPlayerManualControl m = Tutorial();
			Land();
			Assert.True(RunUntil(() => Time.timeScale == 0, 60));
			Host.Tap(Vector2.zero);
			Host.RunFrames(2);

			Touch(Spawn("DeadZone"));
			Host.RunFrames(1);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(m.isDead);
			Click(m.GetComponent<PlayerManualUI>().pm_SaveMeButton);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(m.isDead);
			Assert.Equal(new Vector3(200, 20, 43.11243f), bodhi.transform.position);
			Assert.Equal(bodhiRunState.jumpDown, State);
			Assert.Null(Object.FindObjectOfType(typeof(GameSaveMe_saveme)));
		}

		[Fact]
		public void TheNewHandDialogRunsItsCallbackOnATapAndCloses()
		{
			int called = 0;
			GameObject menu = new GameObject("menu");
			GlobalManager.instance.dialogController.showNewHand(menu, () => called++);
			NewHandDialogView hint = menu.GetComponentInChildren<NewHandDialogView>();
			Host.RunFrames(1);
			Assert.Equal(GlobalConfig.SCREEN_VECTOR3, hint.GetComponent<BoxCollider>().size);

			Click(hint.gameObject);
			Host.RunFrames(1);
			Assert.Equal(1, called);
			Assert.True(hint == null);
		}

		/// <summary>A piece placed as MainGameControl places the level's pieces (named after its prefab), once live.</summary>
		GameObject Piece(string name, float x)
		{
			GameObject go = Spawn(name);
			go.name = name;
			go.transform.position = new Vector3(x, 60, 43.11243f);
			Assert.True(Host.RunUntil(() => go == null || go.GetComponent<ElementTrigger>() == null, 3));
			Assert.True(Host.RunUntil(() => GameObject.Find(name) != null, 3));
			Host.RunFrames(1);
			return GameObject.Find(name);
		}

		void Touch(GameObject piece) { piece.SendMessage("OnTriggerEnter", bodhi.GetComponent<Collider>()); }

		[Fact]
		public void PickupsActOnTheirTriggers()
		{
			Play("e6");
			Host.RunFrames(2);
			Land();
			BodhiControl control = bodhi.GetComponent<BodhiControl>();
			Touch(Piece("shoes", 100));
			Assert.Equal(1800f, control.maxSpeed);
			Assert.NotNull(bodhi.transform.Find("tuowei_Final(Clone)"));

			Touch(Piece("CiTie", 100));
			Assert.NotNull(bodhi.transform.Find("Bip005/forceFieldBase2(Clone)"));
			Assert.True(RunUntil(() => GameObject.Find("CiTie") == null, 2));
			GameObject coin = GameObject.FindGameObjectWithTag("coin");
			float gap = Vector3.Distance(coin.transform.position, bodhi.transform.position);
			Assert.True(Host.RunUntil(() => coin.GetComponent<CoinTouch>().ciTieOn, 10));
			Host.RunFrames(2);
			Assert.True(Vector3.Distance(coin.transform.position, bodhi.transform.position) < gap);

			GameObject tool = Piece("SlowTool", bodhi.transform.position.x);
			tool.GetComponent<SlowAction>().type = 0;
			Touch(tool);
			Assert.Equal(bodhiRunState.ostrich, State);
			Assert.Equal("Ostrich(Clone)", bodhi.transform.root.name);
			Assert.Equal("ostrich_bodhi", bodhi.transform.parent.name);
			Assert.Equal("0", GlobelMember.player.toolRecords[0].val);
			Host.RunFrames(2);
			Assert.Equal(bodhi.transform.root, Camera.main.GetComponent<CameraMoveControl>().taget);

			Touch(Piece("Brambles", bodhi.transform.position.x));
			Host.RunFrames(2);
			Assert.Null(bodhi.transform.parent);
			Assert.Null(GameObject.Find("Ostrich(Clone)"));
			Assert.Equal(bodhiRunState.jumpDown, State);
			Assert.Null(GameObject.Find("Brambles"));

			Land();
			Touch(Piece("JointPrivot", bodhi.transform.position.x).transform.Find("Trigger").gameObject);
			Assert.Equal(bodhiRunState.wave, State);
			Assert.True(Host.RunUntil(() => bodhi.transform.parent != null, 120));
			Assert.Equal("bodhi_hand", bodhi.transform.parent.name);
			Click(Child(pause, "screen"));
			Assert.Equal(bodhiRunState.jumpUp, State);
			Assert.Null(bodhi.transform.parent);
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void HazardsActOnTheirTriggers()
		{
			Play("y1");
			Host.RunFrames(2);
			Land();
			BodhiControl control = bodhi.GetComponent<BodhiControl>();
			Touch(Piece("ChangeToFall", 100));
			Assert.Equal(bodhiRunState.jumpDown, State);
			Land();
			Touch(Piece("PyramidPier_New", 100).transform.Find("Strike").gameObject);
			Assert.Equal(-300f, control.xSpeed);
			Assert.True(bodhi.GetComponent<Animation>().IsPlaying("strike"));

			Piece("BearTrigger", bodhi.transform.position.x + 50);
			Assert.True(RunUntil(() => GameObject.Find("Bear(Clone)") != null, 90));
			Host.RunFrames(2);
			Touch(GameObject.Find("Bear(Clone)"));
			Assert.Equal("bear_bodhi", bodhi.transform.parent.name);
			Assert.True(Host.RunUntil(() => State == bodhiRunState.bear, 60));
			Assert.Null(bodhi.transform.parent);
			Assert.Equal(1500f, bodhi.GetComponent<Rigidbody>().velocity.x);

			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
			foreach (string hazard in new[] { "Brambles:43", "Missile/missile:44", "Mummy:46" })
			{
				RestartGame();
				Play("y1");
				Host.RunFrames(2);
				string[] path = hazard.Split(':')[0].Split('/');
				GameObject h = Piece(path[0], 100);
				Touch(path.Length > 1 ? h.transform.Find(path[1]).gameObject : h);
				Assert.Equal(int.Parse(hazard.Split(':')[1]), DeadInfo.GetDeadType());
				Assert.Equal(bodhiRunState.die, State);
				Assert.True(Host.RunUntil(() => GameObject.Find("result_lose") != null, 90));
			}
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void TheFloorPiecesBuildTheirTracks()
		{
			Play("y1");
			Host.RunFrames(2);
			Land();
			foreach (string name in new[] { "CreateAirFloor", "CreateParisAirFloor", "CreateEasterAirFloor", "CreateSinglePyramidAirFloor",
				"CreateSingleParisAirFloor", "CreateSingleEasterAirFloor", "CreateUniverseFloor", "CreateUniverseFloor_Oblique" })
			{
				GameObject piece = Spawn(name);
				piece.transform.position = new Vector3(1000, 200, 0);
				foreach (Component c in piece.GetComponents<MonoBehaviour>()) c.GetType().GetField("count").SetValue(c, 2);
				Host.RunFrames(2);
				Assert.True(piece.transform.childCount >= 3, name);
			}

			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}
	}
}
