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
		/// <summary>
		/// Set by every handler that Play adds to Host.LevelLoaded. When Start calls Play more than
		/// once in a test, all those handlers write this same field, so it holds the most recent
		/// load.
		/// </summary>
		string loaded;

		/// <summary>The career tile's part (the level's name), then the scene's objects.</summary>
		void Play(string level, string scene = "MainGame3D")
		{
			// Subscribed before the load, so both this load and any later one started by a button
			// are recorded.
			Host.LevelLoaded += l => loaded = l;
			// The scene's scripts read the level from this static, so it has to be set before the
			// scene loads.
			GlobelMember.LoadedLevel = level;
			Application.LoadLevel(scene);
			// The load happens during this frame, so the objects that Scene makes afterwards come
			// after the load and not before it.
			Host.RunFrames(1);
			Scene();
		}

		/// <summary>Physics' part: the runner touches the level's ground.</summary>
		void Land()
		{
			// The message carries the collider of the first object tagged groundcollider,
			// whichever ground tile that happens to be.
			bodhi.transform.root.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("groundcollider").GetComponent<Collider>()));
		}

		bodhiRunState State { get { return bodhi.GetComponent<BodhiControl>().theRunState; } }

		/// <summary>Runs on the ground, meeting each coin it passes and each piece it runs into (not those it jumps over; the named pieces it jumps as they come near), until the condition holds.</summary>
		bool RunUntil(System.Func<bool> done, int frames, params string[] jump)
		{
			// Holds the runner's x from the end of the previous frame. A trigger is touched only
			// if it lies in (previous x, current x]. For example, with x at 100 and the runner now
			// at 130, a trigger at 120 is touched once; on the next frame x is 130, so it is not
			// touched again.
			float x = bodhi.transform.position.x;
			return Host.RunUntil(() =>
			{
				// Any descent counts as landing, so under RunUntil the runner never drops into a
				// gap. Tests that need a fall use Host.RunUntil instead, as DieWithSaveMe does.
				if (bodhi.transform.root.GetComponent<Rigidbody>().velocity.y < 0) Land();
				// Each coin still tagged and at or behind the runner's x is touched on every
				// frame, whatever its height.
				foreach (GameObject c in GameObject.FindGameObjectsWithTag("coin"))
					if (c.transform.position.x <= bodhi.transform.position.x) Touch(c);
				// Only untagged triggers are handled, and only while the runner is in the run
				// state, so pieces passed in the air are skipped. A named piece less than 200
				// units ahead gets a screen tap. For example, with the runner at 1000, Brambles at
				// 1150 gets a tap, but Brambles at 1250 gets none yet. The else belongs to the
				// inner if, so a named piece that is not jumped is touched like any other once it
				// has been passed.
				foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
					if (c.isTrigger && c.tag == "Untagged" && State == bodhiRunState.run)
						if (System.Array.IndexOf(jump, c.transform.root.name) >= 0 && c.transform.position.x > bodhi.transform.position.x && c.transform.position.x < bodhi.transform.position.x + 200) Click(Child(pause, "screen"));
						else if (c.transform.position.x > x && c.transform.position.x <= bodhi.transform.position.x) Touch(c.gameObject);
				x = bodhi.transform.position.x;
				// The condition is checked after this frame's landing and touches.
				return done();
			}, frames);
		}

		/// <summary>Waits for the camera's fade-in to show the pause button, and taps it.</summary>
		void PauseButton()
		{
			GameObject stop = Child(pause, "stop");
			// The stop button shows only after the camera's fade-in, and waiting for the run state
			// means the runner is on the ground when pause is tapped.
			Assert.True(RunUntil(() => stop.activeSelf && State == bodhiRunState.run, 90));
			Click(stop);
		}

		CareerMode Career(string level) { return GlobalManager.instance.careerController.GetCareerModeByName(level); }

		[Fact]
		public void J5_ATapJumpsCoinsAndDistanceScoreAndTheEndShowsTheStarsAndUnlocksTheNextLevel()
		{
			// After two frames the level file has been read: the coin makers, the end point and an
			// empty coin count all exist.
			Play("y1");
			Host.RunFrames(2);
			Assert.Equal(20, Object.FindObjectsOfType(typeof(CreatCoins)).Length);
			Assert.Equal(new Vector3(4600, 0, 43.11243f), GameObject.Find("EndPoint").transform.position);
			Assert.Equal("0/100", coins.text);

			Land();
			// The tap must come after Land, because a tap is only expected to give jumpUp from the
			// ground. It also adds exactly one entry to operaRecords.
			Click(Child(pause, "screen"));
			Assert.Equal(bodhiRunState.jumpUp, State);
			Assert.Single(GlobelMember.player.operaRecords);
			Host.RunFrames(3);
			Assert.True(bodhi.transform.position.y > 60);

			// Jumping Brambles is what lets the run reach result_win; the thorns test runs the
			// same level without it and dies.
			Assert.True(RunUntil(() => GameObject.Find("result_win") != null, 600, "Brambles"));
			Assert.Equal("100/100", coins.text);
			Assert.True(GlobelMember.GameScore >= 40);
			// The condition is always false, so this runs the full 90 frames and lets the win
			// screen finish showing the coins and stars.
			RunUntil(() => false, 90);
			GameOver_Win win = GameObject.Find("result_win").GetComponent<GameOver_Win>();
			Assert.Equal("100/100", win.lb_coin.text);
			Assert.All(win.startPos, s => Assert.True(s.activeSelf));
			// A full coin count gives y1 three stars, and y2's stored starlevel is expected to
			// become -1.
			Assert.Equal(3, Career("y1").starlevel);
			Assert.Equal(-1, Career("y2").starlevel);
			// The assert message holds the whole host log, so a failure shows the exception that
			// was logged.
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void ALevelStandsWhereItsFilePutsItOnAPhoneWithCommaDecimals()
		{
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// de-DE uses a comma as its decimal separator, so the same end point as the J5 test
			// shows that the level file's numbers are read regardless of the current culture.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Play("y1");
				Host.RunFrames(2);
				Assert.Equal(new Vector3(4600, 0, 43.11243f), GameObject.Find("EndPoint").transform.position);
			}
			finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		}

		[Fact]
		public void J5_RunningIntoTheLevelsThornsShowsTheFailedScreenWhoseRetryAndHomeLoadTheirScenes()
		{
			Play("y1");
			Host.RunFrames(2);
			// No piece is named for jumping, so the runner touches everything it passes, thorns
			// included.
			Land();

			Assert.True(RunUntil(() => GameObject.Find("result_lose") != null, 300));
			Assert.Equal(43, DeadInfo.GetDeadType());
			Assert.Equal(bodhiRunState.die, State);
			Assert.Null(GameObject.Find("result_win"));
			Assert.False(pause.activeSelf);
			// After a loss, y2's starlevel is expected to read -2, unlike the -1 expected after
			// the J5 win.
			Assert.Equal(-2, Career("y2").starlevel);
			GameObject lose = GameObject.Find("result_lose");
			Click(Child(lose, "again"));
			// Again and menu only set LoadScene. The actual load happens on the next frame, and it
			// goes through GameLoadingScene.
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
			// One coin's parent is destroyed per frame, for the first ten frames that find a
			// tagged coin. Because Destroy takes effect at the end of the frame, no coin is
			// counted twice. The label then reads 320 of 330, which gives two stars.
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
			// go_btn4 holds the next button; for y6 it stays hidden while go_btn3 is shown.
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
			// Next advances LoadedLevel from e1 to e2 and reloads the same game scene.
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
			// The second tap, made in the air two frames after the first, gives jumpTwoUp; the
			// third tap leaves that state unchanged.
			Click(screen);
			Assert.Equal(bodhiRunState.jumpTwoUp, State);
			Host.RunFrames(2);
			Click(screen);
			Assert.Equal(bodhiRunState.jumpTwoUp, State);

			// PauseButton waits for the runner to be back in the run state, so the tap made while
			// paused is checked against a grounded runner.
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
			// With timeScale at 0, frames still run but the runner's x must not change.
			Host.RunFrames(10);
			Assert.Equal(x, bodhi.transform.position.x);

			Click(Child(pause, "career/resume"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1f, AudioListener.volume);
			Host.RunFrames(2);
			Assert.True(bodhi.transform.position.x > x);

			PauseButton();
			// Retry must also put timeScale back to 1, because the next scene would otherwise
			// start frozen.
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
			// Made after Play and given two frames before any click, so its set-up has run.
			// Continue starts with its collider off, as in the scene.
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
			// The older buttons must leave the game's own pause state, which game reports, in step
			// with timeScale.
			Assert.False(game.IsGamePause());
			Assert.True(stop.GetComponent<Collider>().enabled);
		}

		/// <summary>The runner jumps and misses the ground: with save-me on, the offer shows.</summary>
		GameSaveMe_saveme DieWithSaveMe()
		{
			Play("y1");
			// Set before the frames run, so that a death brings up the offer instead of ending the
			// run at once.
			relive.isDirectDead = false;
			Host.RunFrames(2);
			Land();
			Click(Child(pause, "screen"));
			// Host.RunUntil is used rather than RunUntil, so nothing lands the runner and the
			// single jump ends in a fall.
			Assert.True(Host.RunUntil(() => Object.FindObjectOfType(typeof(GameSaveMe_saveme)) != null, 300));
			Assert.Equal(bodhiRunState.die, State);
			return (GameSaveMe_saveme)Object.FindObjectOfType(typeof(GameSaveMe_saveme));
		}

		[Fact]
		public void J7_PayingDiamondsRevivesTheRunnerAboveTheNearestGroundAfterTheCount()
		{
			GlobalManager.instance.playerInfoController.SetDiamond(5);
			GameSaveMe_saveme offer = DieWithSaveMe();
			// The offer's price is 3. Starting from 5 diamonds, paying leaves 5 - 3 = 2.
			Assert.Equal("3", offer.lb_diamondCount.text);

			Click(Child(offer.gameObject, "panel_saveme/btn_SaveMe"));
			Assert.Equal(2, GlobalManager.instance.playerInfoController.GetDiamond());
			Host.RunFrames(1);
			Assert.True(offer == null);
			GameSaveMe_count count = (GameSaveMe_count)Object.FindObjectOfType(typeof(GameSaveMe_count));
			Assert.Equal("3", count.lb_threeCount.text);
			// After 2.1 seconds the count has gone from 3 down to 1, and the runner stays dead
			// until the count ends.
			Host.RunSeconds(2.1f);
			Assert.Equal("1", count.lb_threeCount.text);
			Assert.Equal(bodhiRunState.die, State);

			Assert.True(Host.RunUntil(() => State == bodhiRunState.relive, 40));
			Vector3 at = bodhi.transform.position;
			// The revive puts the runner at y 500 and at the x of one of the ground colliders.
			Assert.Equal(500f, at.y);
			Assert.Contains(GameObject.FindGameObjectsWithTag("groundcollider"), g => g.transform.position.x == at.x);
			Assert.True(bodhi.GetComponent<BodhiControl>().justGo);
			Assert.True(RunUntil(() => State == bodhiRunState.run, 120));
			Host.RunSeconds(3);
			Assert.Null(GameObject.Find("result_lose"));
			// A purchase-succeeded event that arrives after the revive must not bring the count
			// back.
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
			// With 0 diamonds from the fresh PlayerPrefs, paying opens the bank dialog showing
			// text 71 and hides the offer panel.
			Assert.Equal(Text(71), bank.contentLabel.text);
			Assert.False(offer.panel_saveme.activeSelf);

			// The ok label's parent is the button that receives the click.
			Click(bank.okLabel.transform.parent.gameObject);
			// The purchase is only recorded and never confirmed, so the diamonds stay at 0 and the
			// run ends in a loss.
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
			// After 2.5 seconds untouched, the slider has fallen below a quarter; the run then
			// ends and no diamonds are spent.
			Assert.True(offer.slider.sliderValue < 0.25f);
			Assert.True(Host.RunUntil(() => GameObject.Find("result_lose") != null, 60));
			Assert.True(offer == null);
			Assert.Equal(5, GlobalManager.instance.playerInfoController.GetDiamond());
		}

		/// <summary>The NewPlayerManual scene: the level scene's objects and the tutorial's control and UI.</summary>
		NewPlayerManualControl Tutorial()
		{
			// Although y1 is passed here, J9 expects LoadedLevel to read y0n once the tutorial
			// scene is running.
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
			// Continue and save-me start hidden, and only the tutorial shows them.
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

			// Each tutorial step is signalled by timeScale reaching 0 while its text is shown.
			Assert.True(RunUntil(() => Time.timeScale == 0, 60));
			Assert.Equal(Text(60), m.manualText.text);
			Assert.True(m.Manual.activeSelf);
			// While the tutorial is paused, a tap on the screen object leaves the runner in the
			// run state; only Host.Tap resumes the game and jumps.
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

			// IsStudy stays true until the finish screen appears, and it is false from then on.
			Assert.True(GlobalManager.instance.playerInfoController.GetIsStudy());
			Assert.True(RunUntil(() => m.continueButton.activeSelf, 60));
			Assert.Equal(Text(77), m.finishText.text);
			Assert.False(GlobalManager.instance.playerInfoController.GetIsStudy());
			Click(m.continueButton);
			Assert.Equal("MainMenu", GlobelMember.LoadScene);
			Host.RunFrames(1);
			Assert.Equal("GameLoadingScene", loaded);
			// RestartGame keeps PlayerPrefs, so IsStudy must still read false in the restarted
			// game.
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

			// The DeadZone piece from Resources, touched directly, kills the runner without a paid
			// offer: time stops and isDead is set.
			Touch(Spawn("DeadZone"));
			Host.RunFrames(1);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(m.isDead);
			// The free save-me resumes time and puts the runner at (200, 20, 43.11243), falling.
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
			// The hint's collider is sized to GlobalConfig.SCREEN_VECTOR3, so a tap anywhere
			// reaches it.
			Assert.Equal(GlobalConfig.SCREEN_VECTOR3, hint.GetComponent<BoxCollider>().size);

			Click(hint.gameObject);
			Host.RunFrames(1);
			Assert.Equal(1, called);
			// A destroyed Unity object compares equal to null, which is how this checks that the
			// hint closed.
			Assert.True(hint == null);
		}

		/// <summary>
		/// Physics' part: the piece receives OnTriggerEnter with the runner's collider.
		/// </summary>
		void Touch(GameObject piece) { piece.SendMessage("OnTriggerEnter", bodhi.GetComponent<Collider>()); }

		/// <summary>The game starts anew on the level, the runner on its ground.</summary>
		void Start(string level)
		{
			// Restarting between levels in one test gives each level new statics and a new world,
			// while PlayerPrefs are kept.
			RestartGame();
			Play(level);
			Host.RunFrames(2);
			Land();
		}

		[Fact]
		public void PickupsActOnTheirTriggers()
		{
			Start("y3");
			BodhiControl control = bodhi.GetComponent<BodhiControl>();
			// On y3 the runner is expected to reach a maxSpeed of 1800 and to carry the
			// tuowei_Final trail.
			Assert.True(RunUntil(() => control.maxSpeed == 1800f, 300));
			Assert.NotNull(bodhi.transform.Find("tuowei_Final(Clone)"));

			Start("y2");
			Assert.True(RunUntil(() => GameObject.Find("CiTie") == null, 300));
			Assert.NotNull(bodhi.transform.Find("Bip005/forceFieldBase2(Clone)"));
			GameObject coin = System.Array.Find(GameObject.FindGameObjectsWithTag("coin"), c => c.transform.position.x > bodhi.transform.position.x);
			Vector3 at = coin.transform.position;
			// A coin ahead of the runner must be flagged by the CiTie pickup within ten frames and
			// then move.
			Assert.True(Host.RunUntil(() => coin.GetComponent<CoinTouch>().ciTieOn, 10));
			Host.RunFrames(2);
			Assert.NotEqual(at, coin.transform.position);

			Start("y4");
			Assert.True(RunUntil(() => GameObject.Find("SlowTool") != null, 300));
			// The test sets type to 0 on the slow tool before it is reached, and with that value
			// it expects the ostrich state.
			GameObject.Find("SlowTool").GetComponent<SlowAction>().type = 0;
			Assert.True(RunUntil(() => State == bodhiRunState.ostrich, 300));
			Assert.Equal("Ostrich(Clone)", bodhi.transform.root.name);
			Assert.Equal("ostrich_bodhi", bodhi.transform.parent.name);
			Assert.Equal("0", GlobelMember.player.toolRecords[0].val);
			Host.RunFrames(2);
			Assert.Equal(bodhi.transform.root, Camera.main.GetComponent<CameraMoveControl>().taget);

			GameObject mummy = GameObject.Find("Mummy");
			Assert.True(RunUntil(() => bodhi.transform.position.x >= mummy.transform.position.x, 600));
			// Touching the Mummy drops the runner from the ostrich, and the mummy itself is
			// removed.
			Touch(mummy);
			Host.RunFrames(2);
			Assert.Null(bodhi.transform.parent);
			Assert.Null(GameObject.Find("Ostrich(Clone)"));
			Assert.Equal(bodhiRunState.jumpDown, State);
			Assert.Null(GameObject.Find("Mummy"));

			Start("e3");
			Assert.True(RunUntil(() => State == bodhiRunState.wave, 600));
			// The hand holds the runner: its root has no Rigidbody to land, so the run goes on without RunUntil.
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
			Start("y3");
			BodhiControl control = bodhi.GetComponent<BodhiControl>();
			Assert.True(RunUntil(() => control.xSpeed == -300f, 600));
			Assert.True(bodhi.GetComponent<Animation>().IsPlaying("strike"));
			Assert.True(RunUntil(() => State == bodhiRunState.jumpDown, 900, "PyramidPier_New"));
			Assert.True(bodhi.transform.position.x >= GameObject.Find("ChangeToFall").transform.position.x);

			Start("p6");
			Assert.True(RunUntil(() => GameObject.Find("Bear(Clone)") != null, 600));
			Host.RunFrames(2);
			Touch(GameObject.Find("Bear(Clone)"));
			Assert.Equal("bear_bodhi", bodhi.transform.parent.name);
			Assert.True(Host.RunUntil(() => State == bodhiRunState.bear, 60));
			Assert.Null(bodhi.transform.parent);
			Assert.Equal(1500f, bodhi.GetComponent<Rigidbody>().velocity.x);
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));

			// Each entry is "level:dead type". For example, "p3:44" runs level p3 and expects
			// GetDeadType to return 44.
			foreach (string hazard in new[] { "p3:44", "p4:46" })
			{
				Start(hazard.Split(':')[0]);
				Assert.True(RunUntil(() => State == bodhiRunState.die, 900), hazard);
				Assert.Equal(int.Parse(hazard.Split(':')[1]), DeadInfo.GetDeadType());
				Assert.True(Host.RunUntil(() => GameObject.Find("result_lose") != null, 90));
			}
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void TheFloorPiecesBuildTheirTracks()
		{
			// Each entry is "level:floor object". That object must grow to at least three children
			// while the runner jumps the named obstacles.
			foreach (string piece in new[] { "y3:CreateAirFloor", "p1:CreateParisAirFloor", "e1:CreateEasterAirFloor", "y4:CreateSinglePyramidAirFloor",
				"p2:CreateSingleParisAirFloor", "e3:CreateSingleEasterAirFloor", "y6:CreateUniverseFloor", "p3:CreateUniverseFloor_Oblique" })
			{
				Start(piece.Split(':')[0]);
				GameObject floor = GameObject.Find(piece.Split(':')[1]);
				Assert.True(RunUntil(() => floor.transform.childCount >= 3, 900, "Mummy", "JointPrivot", "Missile"), piece);
			}
			Assert.False(Logged("Exception"), string.Join("\n", Host.Log));
		}

		[Fact]
		public void SceneryMergedIntoOneMeshShowsTheMergeAndHidesItsParts()
		{
			// Make leaves the object inactive, so both mesh filters exist before Wake starts the
			// script.
			AlnotixCombineMeshes scenery = Make<AlnotixCombineMeshes>("scenery");
			scenery.gameObject.AddComponent<MeshFilter>();
			Kid(scenery.gameObject, "rock").AddComponent<MeshFilter>().sharedMesh = new Mesh();
			Wake(scenery);
			Host.RunFrames(1);
			Assert.True(scenery.gameObject.activeSelf);
			Assert.NotNull(scenery.GetComponent<MeshFilter>().mesh);
			// After the merge the parent carries a mesh and its rock child is deactivated.
			Assert.False(Child(scenery.gameObject, "rock").activeSelf);
		}

		[Fact]
		public void AnEraserTakesOutTheFirstAndTheLastGroundTileToo()
		{
			GameObject runner = Kid(null, "Bodhi");
			runner.tag = "Player";
			// The runner is placed far behind the tiles and tagged Player, where the ground script
			// is expected to look for it.
			runner.transform.position = new Vector3(-1000, 0, 0);
			CreatGround1 ground = Make<CreatGround1>("CreatGround");
			ground.groundList = new System.Collections.Generic.List<GameObject>();
			ground.landL = GroundTile("landL");
			ground.landM = GroundTile("landM");
			ground.landR = GroundTile("landR");
			Wake(ground);
			Host.RunFrames(2);
			foreach (bool first in new[] { true, false })
			{
				int count = ground.groundList.Count;
				// The loop erases index 0 first and then the last index, so both ends of
				// groundList are checked.
				GameObject tile = ground.groundList[first ? 0 : count - 1];
				new GameObject("Eraser").AddComponent<Eraser>().SendMessage("OnTriggerEnter", tile.GetComponent<Collider>());
				Host.RunFrames(1);
				Assert.True(tile == null);
				Assert.Equal(count - 1, ground.groundList.Count);
			}
		}

		/// <summary>
		/// A ground template tagged groundcollider with a BoxCollider, a MeshRenderer and a
		/// GroundReact; CreatGround1 gets one for each of its three tile slots.
		/// </summary>
		static GameObject GroundTile(string name)
		{
			GameObject tile = Kid(null, name);
			tile.tag = "groundcollider";
			tile.AddComponent<BoxCollider>();
			tile.AddComponent<MeshRenderer>();
			tile.AddComponent<GroundReact>();
			return tile;
		}
	}
}
