/*
 * Builds in code the objects the MainGame3D scene would hold, so game-scene tests can run against
 * them. Scene makes the runner first, then the camera, the pause prefab under a UI root, the UI
 * controller, the sound, door and relive objects, and MainGameControl last. Each object's fields
 * are set before its Wake call, so the woken script already sees them. Pause, UI and game are
 * woken at the very end, once every other object exists. Subclasses reach the results through the
 * protected fields.
 */
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// What the MainGame3D scene holds, made by the test: the runner, the camera, the pause object,
	/// the UI anchor, the result sound, the door, the relive control and MainGameControl.
	/// </summary>
	public abstract class MainGameSceneTest : GameTest
	{
		/// <summary>
		/// Filled only by Scene, so they stay null until a test calls it.
		/// </summary>
		protected GameObject bodhi, pause;
		protected MainGameControl game;
		protected NewReliveControl relive;
		protected UILabel coins;

		/// <summary>The scene's objects, bound and woken as the scene would; the runner also carries the given scripts.</summary>
		protected void Scene(params System.Type[] runnerScripts)
		{
			BodhiControl runner = Make<BodhiControl>("Bodhi");
			bodhi = runner.gameObject;
			bodhi.tag = "Player";
			// The fixed runner scripts go on first, then the caller's, then the physics and
			// animation parts, so the component order is the same on every run.
			foreach (System.Type t in new[] { typeof(NewFingerControl), typeof(Recorder), typeof(CoinAudioController), typeof(BodhiRunDistant) })
				bodhi.AddComponent(t);
			foreach (System.Type t in runnerScripts)
				bodhi.AddComponent(t);
			foreach (System.Type t in new[] { typeof(Rigidbody), typeof(Animation), typeof(BoxCollider) })
				bodhi.AddComponent(t);
			Kid(bodhi, "Shadow").AddComponent<MeshRenderer>();
			Kid(bodhi, "Bip005");
			runner.ef = Kid(bodhi, "ef");
			// Jump speed 600 against gravity -800 and a speed cap of 1000 are the runner's
			// movement settings for every test built on this scene.
			runner.jumpSpeed = 600;
			runner.gravity = -800;
			runner.maxSpeed = 1000;
			bodhi.transform.position = new Vector3(0, 60, 43.11243f);
			// Woken only after ef, the speeds and the start position are set.
			Wake(runner);

			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			cam.AddComponent<BGAControler>();
			CameraMoveControl follow = cam.AddComponent<CameraMoveControl>();
			// Vertical follow limits for the camera: 300 upward and -100 downward.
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
			// Empty arrays rather than null, so any loop over the button lists finds nothing to
			// visit.
			p.btnListArr = new UIImageButton[0];
			p.btnList = new UIButton[0];
			GameObject panel = p.PausePanel_career.gameObject;
			// The three panel buttons and the screen button all send their messages to the pause
			// object.
			Button(panel, "resume", pause, "btnGoOn");
			Button(panel, "retry", pause, "btnRetry");
			Button(panel, "home", pause, "btnHome");
			Button(pause, "screen", pause, "btn_screenClick");

			GameUIController ui = Make<GameUIController>("Anchor  Center Controller");
			ui.transform.parent = root.transform;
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
			// Pause, UI and game wake in this order, after coins and panelPause are already set on
			// the game.
			Wake(p);
			Wake(ui);
			Wake(game);
		}
	}
}
