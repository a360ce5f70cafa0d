/*
 * Builds and runs one gameplay session: it picks a story level, tutorial level, test level or
 * endless map in Awake, then turns XML level data into prefab instances placed in the scene. In
 * endless mode, NextSegment walks a looping list of segment names read from the map file, and
 * Update requests the next segment as the player nears the end of the loaded track. Each segment
 * is shifted right by the running distant offset. Notifications route pause, resume, death and
 * finish into the game-over flow, which shows the result UI; retry and quit reset the shared
 * static state and reload through the loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Globalization;
public class MainGameControl : MonoBehaviour
{
	public UILabel coins;
	/// <summary>
	/// Template object cloned by PlusEffect for the coin pop-up animation.
	/// </summary>
	public GameObject ps;
	Transform pl;
	/// <summary>
	/// Player x at the last score tick; Update adds one point for each stretch of more than 100
	/// units past it.
	/// </summary>
	float LastPX;
	bool isEndless;
	/// <summary>
	/// X offset added to every object of the segment being loaded in endless mode; it is the sum of
	/// all earlier segment lengths.
	/// </summary>
	float distant = 0;
	/// <summary>
	/// Length of the most recently read segment plus 200, folded into distant when the next
	/// segment's distant element is read.
	/// </summary>
	float lastDistant = 0;
	/// <summary>
	/// Once set by NextSegment, Update stops requesting segments, and UHTrigger and Transmit
	/// objects receive a target world instead of being marked to kill themselves.
	/// </summary>
	private bool isSkip = false;
	private bool isGamePause = false;
	public bool isPause = false;
	/// <summary>
	/// While true, level XML comes from XmlIO.LoadXML instead of a file under StreamingAssets.
	/// </summary>
	private bool isDatFile = true;
	public static GamePlayState gamePlayState;
	public static GamePlayState lastReliveState;
	public static int totalCoin = 0;
	/// <summary>
	/// Static, so the list and its index outlive a scene reload; ClearEndlessData must run before a
	/// new endless run.
	/// </summary>
	private static List<string> generateList = new List<string> ();//只存放xml的名字，不存放具体的UI
	private static int generateNum = 0;
	/// <summary>
	/// Guards the game-over flow so that only the first of GameOver or FinishGameLoop takes effect.
	/// </summary>
	private static bool isGameOver = false;
	public static bool IsGameOver {
		get {
			return isGameOver;
		}
	}
	public GameObject GameOverUI;
	public GameObject go_GameChoiceFriend;
	public GameObject panelPause;

	/// <summary>
	/// Chooses the level and loads it before finding the player, so that Player-tagged objects
	/// spawned by the level exist when the tag lookup runs.
	/// </summary>
	void Awake ()
	{
		DontDestroyOnLoad (GlobalManager.instance.globalGameObject);
		FirstTimeInGamePlayScene ();

		gamePlayState = GamePlayState.PLAY;
		lastReliveState = GamePlayState.PLAY;
		// Runs before any branch sets isEndless, so here isEndless is still false and totalCoin is
		// reset.
		ResetData ();
		GlobelMember.IsWin = false;
		GlobelMember.initUserID ();
		// isEndless must be set before LoadXMLToScene, because it decides the folder the segment
		// is read from.
		if (TestBackDoor.isTestMode) {
			//测试模式
			isEndless = true;
			GlobelMember.LoadedLevel = TestBackDoor.testLevelName;
			LoadXMLToScene (GlobelMember.LoadedLevel);
		} else if (Application.loadedLevelName == "NewPlayerManual") {
			GlobelMember.LoadedLevel = "y0n";
			LoadXMLToScene (GlobelMember.LoadedLevel);
		} else if (GlobelMember.LoadedLevel == null) {
			GlobelMember.LoadedLevel = "y1";
			LoadXMLToScene (GlobelMember.LoadedLevel);
		} else if (GlobelMember.LoadedLevel.Substring (1, 1) == "0" || GlobelMember.LoadedLevel.Substring (0, 2) == "el") {
			if (GlobelMember.LoadedLevel.Substring (0, 2) == "el") {
				//el开头的是全新的无尽地图，该从第一个地图开始
				GlobelMember.LoadedEL = GlobelMember.LoadedLevel;
				//这张地图上有录像的好友
				GlobelMember.playerList.Clear ();
				// When a friend's record exists for this endless map, it is loaded into the
				// freshly cleared player list.
				if (ModelSocialFriend.isExitRecord (GlobelMember.LoadedEL)) {
					RecordFriend.LoadFriendRecord (ModelSocialFriend.getRecord (GlobelMember.LoadedEL));
				}
			}
			//无尽地图
			isEndless = true;
			// The "default" segment is loaded first with zero offset, and then NextSegment appends
			// the first listed segment after it.
			LoadXMLToScene ("default");
			NextSegment ();
			// Only endless mode refreshes the label on a timer; story mode refreshes it when a
			// coin is collected in PlusEffect.
			InvokeRepeating ("UpdateGameScore", 0.1f, 0.1f);
		} else {
			LoadXMLToScene (GlobelMember.LoadedLevel);
		}
		// Each registered notification name matches a method of this class.
		NotificationCenter.DefaultCenter.AddObserver (this, "GameOver");
		NotificationCenter.DefaultCenter.AddObserver (this, "FinishGameLoop");
		NotificationCenter.DefaultCenter.AddObserver (this, "GamePause");
		NotificationCenter.DefaultCenter.AddObserver (this, "GameResume");
		NotificationCenter.DefaultCenter.AddObserver (this, "GamePauseMiddleControl");
		NotificationCenter.DefaultCenter.AddObserver (this, "GameResumeMiddleControl");
		pl = GameObject.FindGameObjectWithTag ("Player").transform;
		LastPX = pl.position.x;
		if (!isEndless) {
			PlayerScore.ClearScore ();
		}
		// Fills the score label once at start.
		UpdateGameScore ();
	}
	public void showGameChoiceFriend ()
	{
		go_GameChoiceFriend.SetActive (true);
	}
	/// <summary>
	/// Clears hasEnd on every Player-tagged object, undoing what ShowGameOverUI sets when a run
	/// ends.
	/// </summary>
	public void GameEndLessStartRun ()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject go in gos) {
			BodhiControl bodhiControl = go.GetComponent<BodhiControl> ();
			bodhiControl.hasEnd = false;
		}
	}
	/// <summary>
	/// 加载地图到Unity场景内
	/// 加载顺序（1）加载存储地图数据的XML；（2）根据地图数据加载对应的Unity Prefab到当前场景
	/// </summary>
	/// <param name="levelName">Level name.</param>
	void LoadXMLToScene (string levelName)
	{
		TestMap.testLevelName = levelName;//This is for quick test.
		Collection.sumMapPart++;
		// In endless mode the segment is read from Xml/Endless/Segment; otherwise it is read from
		// Xml.
		string filename = levelName + ".xml";
		string filepath = Application.streamingAssetsPath + "/Xml/" + (isEndless ? "Endless/Segment/" : string.Empty) + filename;
		// If the loader returns null, an error is logged and nothing is spawned.
		if (System.IO.File.Exists (filepath) || isDatFile) {
			XmlDocument xml = new XmlDocument ();
			if (isDatFile) {
				xml = XmlIO.LoadXML ("Xml" + (isEndless ? "/Endless/Segment" : string.Empty), levelName);
				if (xml == null) {
					Debug.LogError ("Error: " + levelName + " load error!");
					return;
				}
			} else {
				xml.Load (filepath);
			}
			// Each child of root is either a distant element or an object whose element name is
			// also the Resources prefab name.
			XmlNodeList xnl = xml.SelectSingleNode ("root").ChildNodes;
			foreach (XmlElement xe in xnl) {
				// Example: a first segment with distant 800 gives distant 0 and lastDistant 1000;
				// a next segment with 600 gives distant 1000 and lastDistant 800. Objects listed
				// before the distant element keep the previous offset.
				if (xe.Name == "distant") {
					distant += lastDistant;
					lastDistant = float.Parse (xe.InnerText, CultureInfo.InvariantCulture) + 200;
				} else {
					Vector3 tmp;
					GameObject tmpGameObject;
					// Text format is "x,y,z" followed optionally by "_" and further fields, of
					// which only the position is read here.
					if (xe.Name == "RelivePoint") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
					} else if (xe.Name == "CreateUniverseFloor_Oblique") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						int temp = int.Parse (xe.InnerText.Split ('_') [1]);
						tmpGameObject.GetComponent<CreateUniverseFloorOblique> ().count = temp;
						// SetPrevCount runs after count is assigned and before floorID is filled.
						tmpGameObject.GetComponent<CreateUniverseFloorOblique> ().SetPrevCount ();
						string value = xe.InnerText.Split ('_') [2];
						for (int i = 0; i < temp; i++) {
							tmpGameObject.GetComponent<CreateUniverseFloorOblique> ().floorID.Add (int.Parse (value.Split (',') [i]));
						}
						if (int.Parse (xe.InnerText.Split ('_') [3]) == 0) {
							tmpGameObject.GetComponent<CreateUniverseFloorOblique> ().rightClose = false;
						} else {
							tmpGameObject.GetComponent<CreateUniverseFloorOblique> ().rightClose = true;
						}
					} else if (xe.Name == "CreateUniverseFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						int temp = int.Parse (xe.InnerText.Split ('_') [1]);
						tmpGameObject.GetComponent<CreateUniverseFloor> ().count = temp;
						tmpGameObject.GetComponent<CreateUniverseFloor> ().SetPrevCount ();
						string value = xe.InnerText.Split ('_') [2];
						for (int i = 0; i < temp; i++) {
							tmpGameObject.GetComponent<CreateUniverseFloor> ().floorID.Add (int.Parse (value.Split (',') [i]));
						}
						if (int.Parse (xe.InnerText.Split ('_') [3]) == 0) {
							tmpGameObject.GetComponent<CreateUniverseFloor> ().rightClose = false;
						} else {
							tmpGameObject.GetComponent<CreateUniverseFloor> ().rightClose = true;
						}
					} else if (xe.Name == "CreatFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreatFloor> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
						if (xe.InnerText.Split ('_').Length > 2) {
							if (int.Parse (xe.InnerText.Split ('_') [2]) == 0) {
								tmpGameObject.GetComponent<CreatFloor> ().rightClose = false;
							} else {
								tmpGameObject.GetComponent<CreatFloor> ().rightClose = true;
							}
						}
					} else if (xe.Name == "CreateAirFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreateAirFloor> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
					} else if (xe.Name == "CreateParisAirFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreateParisAirFloor> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
					} else if (xe.Name == "CreateEasterAirFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreateEasterAirFloor> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
					} else if (xe.Name == "CreateSinglePyramidAirFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreateSinglePyramidAirTrack> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
					} else if (xe.Name == "CreateSingleParisAirFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreateSingleParisAirTrack> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
					} else if (xe.Name == "CreateSingleEasterAirFloor") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreateSingleEasterAirTrack> ().count = int.Parse (xe.InnerText.Split ('_') [1]);
					} else if (xe.Name == "Coins") {
						string tmpValue = xe.InnerText.Split ('_') [0];
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						tmpGameObject.GetComponent<CreatCoins> ().type = xe.InnerText.Split ('_') [1];
					} else if (xe.Name == "UHTrigger") {
						string tmpValue = xe.InnerText;
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						if (isSkip) {
							tmpGameObject.GetComponent<UHTrigger> ().world = generateList [(generateNum + 1) % generateList.Count].Substring (0, 1);
						} else {
							tmpGameObject.GetComponent<UHTrigger> ().isKillSelf = true;
						}
					} else if (xe.Name == "Transmit") {
						string tmpValue = xe.InnerText;
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
						if (isSkip) {
							tmpGameObject.GetComponent<TransmitAction> ().world = generateList [(generateNum + 1) % generateList.Count].Substring (0, 1);
						} else {
							tmpGameObject.GetComponent<TransmitAction> ().isKillSelf = true;
						}
					} else {
						string tmpValue = xe.InnerText;
						tmp = new Vector3 (float.Parse (tmpValue.Split (',') [0], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [1], CultureInfo.InvariantCulture), float.Parse (tmpValue.Split (',') [2], CultureInfo.InvariantCulture));
						tmpGameObject = Instantiate (Resources.Load (xe.Name)) as GameObject;
						tmpGameObject.transform.position = tmp;
					}
					// The endless offset is applied after the type-specific setup, so the
					// positions written above are relative to the segment start.
					tmpGameObject.transform.position = new Vector3 (tmpGameObject.transform.position.x + (isEndless ? distant : 0), tmpGameObject.transform.position.y, tmpGameObject.transform.position.z);
					// Instance names match the element name, replacing the "(Clone)" suffix that
					// Instantiate adds.
					tmpGameObject.name = xe.Name;
					tmpGameObject = null;
				}
			}
		}
	}
	/// <summary>
	/// 重置数据（当玩家点击重试或者地图结束时进行该调用）
	/// </summary>
	void ResetData ()
	{
		GlobelMember.GameScore = 0;//玩家得分
		GlobelMember.GameCoin = 0;//玩家吃到的金币
		if (!isEndless) {
			totalCoin = 0;//ui上显示的金币数，由于合并成0/3类型的文字效果，所以会在生成的时候被叠加上去。
		}
		isGameOver = false;//这个是用来标记游戏是否结束的静态标记
        
	}
	/// <summary>
	/// 这个是用做剧情地图和无尽地图玩家状态数据清理的方法
	/// </summary>
	void ClearPlayerData ()
	{
		// Resets the run distance, timing and recorded operation and tool lists of every listed
		// player, and then the same for the local player.
		for (int i = GlobelMember.playerList.Count - 1; i >= 0; i--) {
			GlobelMember.playerList [i].isDead = false;
			GlobelMember.playerList [i].rundis = 0;
			GlobelMember.playerList [i].curRundis = 0;
			GlobelMember.playerList [i].recordTime = 0;
						
			GlobelMember.playerList [i].operaRecords.Clear ();
			GlobelMember.playerList [i].operaRecordsIndex = 0;
						
			GlobelMember.playerList [i].toolRecords.Clear ();
			GlobelMember.playerList [i].toolRecordsIndex = 0;		
		}
		GlobelMember.player.isDead = false;
		GlobelMember.player.rundis = 0;
		GlobelMember.player.curRundis = 0;
		GlobelMember.player.recordTime = 0;

		
		GlobelMember.player.operaRecords.Clear ();
		GlobelMember.player.operaRecordsIndex = 0;
		
		GlobelMember.player.toolRecords.Clear ();
		GlobelMember.player.toolRecordsIndex = 0;
		
		// Lets FirstTimeInGamePlayScene run its setup again on the next load.
		GlobelMember.isFirstTimeInGamePlayScene = true;
	}
	/// <summary>
	/// 这个是用来清理无尽地图数据的方法
	/// </summary>
	void ClearEndlessData ()
	{
		generateList.Clear ();
		generateNum = 0;
	}
	
	void Update ()
	{
		// The player is looked up by tag each frame instead of using the reference cached in
		// Awake.
		pl = GameObject.FindGameObjectWithTag ("Player").transform;
		// Example: LastPX 0 and player x 101 adds one point and moves LastPX to 101.
		if ((pl.position.x - LastPX) > 100) {
			LastPX = pl.position.x;
			ScoreAdd (1);
		}
		if (TestBackDoor.isTestMode) {
			return;
		}
		// A new segment is requested once the player is more than 1000 units past the current
		// segment's offset.
		if (!isSkip && isEndless) {
			if (pl.position.x - distant > 1000) {
				NextSegment ();
			}
		}
	}
	private void FinishGameLoop ()
	{
		// Reached by the FinishGameLoop notification; only story levels report the result through
		// Mob_Career.
		if (!isGameOver) {
			isGameOver = true;
			if (!isEndless) {
				UIAndDateBinding.Mob_Career (GlobelMember.LoadedLevel, true);
			}
			StartCoroutine (ShowGameOverUI (true));
		}
	}
	/// <summary>
	/// 这个方法包含死掉，中途退出的情况
	/// </summary>
	private void GameOver ()
	{
		// Same as FinishGameLoop except that the run is reported and shown as a loss.
		if (!isGameOver) {
			isGameOver = true;
			if (!isEndless) {
				UIAndDateBinding.Mob_Career (GlobelMember.LoadedLevel, false);
			}
			StartCoroutine (ShowGameOverUI (false));
		}
	}
	/// <summary>
	/// 这个是随机生成地图的最重要代码，这里支持两种生成方式：1：手动配置序列事件地图，2：随机生成地图；随机生成地图是在一个大场景【很长】中随机生成小地图段
	/// </summary>
	void NextSegment ()
	{
		// On the first call the map file under Xml/Endless is read and each "m" element's text is
		// added to the list.
		if (generateList.Count == 0) {
			string filename = Application.streamingAssetsPath + "/Xml/" + (isEndless ? "Endless/" : string.Empty) + GlobelMember.LoadedLevel + ".xml";
			if (System.IO.File.Exists (filename) || isDatFile) {
				XmlDocument xml = new XmlDocument ();
				if (isDatFile) {
					xml = XmlIO.LoadXML ("Xml" + (isEndless ? "/Endless" : string.Empty), GlobelMember.LoadedLevel);
				} else {
					xml.Load (filename);
				}
				XmlNodeList xnl = xml.SelectSingleNode ("root").ChildNodes;
				foreach (XmlElement xe in xnl) {
					if (xe.Name == "m") {
						generateList.Add (xe.InnerText);
					}
				}
			}
			// LoadedLevel becomes the first letter of the current segment followed by "0"; for a
			// list starting "k2" it becomes "k0".
			GlobelMember.LoadedLevel = generateList [generateNum].Substring (0, 1) + "0";
		}
		// isSkip is set when exactly one of the current and next segments starts with "u" or "c".
		// Example: list "a1","u2" at index 0 gives current not special and next special, so isSkip
		// is set.
		int nextNum = (generateNum + 1) % generateList.Count;
		if (isSpecialLevel (generateList [generateNum].Substring (0, 1))) {
			//Current segment is special
			if (!isSpecialLevel (generateList [nextNum].Substring (0, 1))) {
				isSkip = true;
			}
		} else if (isSpecialLevel (generateList [nextNum].Substring (0, 1))) {
			isSkip = true;
		}
		// Loaded before the index moves, so UHTrigger and Transmit inside it read the following
		// segment through generateNum + 1.
		LoadXMLToScene (generateList [generateNum]);
		generateNum++;
		// The index wraps to 0, so the list repeats for as long as segments are requested.
		if (generateNum >= generateList.Count) {
			generateNum = 0;
		}
	}
	
	private bool isSpecialLevel (string level)
	{
		if (level == "u" || level == "c") {
			return true;
		}
		return false;
	}
	//Show the ended UI after died.
	IEnumerator ShowGameOverUI (bool hasWin)
	{
		// Delay: 2 s on a win; on a loss with the character at or above y = -340, 0 s in endless
		// and 2 s in story; below -340, 0.1 s.
		if (hasWin) {
			yield return new WaitForSeconds (2f);
		} else if (Camera.main.GetComponent<CameraMoveControl> ().bodhi.gameObject.transform.position.y >= -340) {
			if (isEndless) {
				yield return new WaitForSeconds (0f);
			} else {
				yield return new WaitForSeconds (2f);
			}
		} else {
			yield return new WaitForSeconds (0.1f);
		}

        // The character is frozen and marked as ended before the result panel is shown.
        Camera.main.GetComponent<CameraMoveControl>().bodhi.GetComponent<Animation>().Stop();
        Camera.main.GetComponent<CameraMoveControl>().bodhi.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        Camera.main.GetComponent<CameraMoveControl>().bodhi.GetComponent<BodhiControl>().hasEnd = true;
		GameUIController ui = GameObject.Find ("Anchor  Center Controller").GetComponent<GameUIController> ();
		// Endless mode always shows the endless panel, whatever hasWin is.
		if (isEndless) {
			ui.event_showGameOver (gameOverType.endless);
		} else if (hasWin) {
			ui.event_showGameOver (gameOverType.win);
		} else {
			ui.event_showGameOver (gameOverType.lose);
		}
		// The pause panel is hidden so that it cannot overlap the result panel.
		panelPause.SetActive (false);
		UIAndDateBinding.ShowBannerAd (false);
		UIAndDateBinding.ShowInterstitialAd (true);
	}
	public void CoinAdd (int plus)
	{
	}
	/// <summary>
	/// 这个方法是用来更新跑步的得分情况，放在InvokeRepeating方法内部，每0.1秒调用一次，根据载入的地图类型：无尽地图/剧情地图，最后切换到显示的具体的得分情况
	/// </summary>
	public void UpdateGameScore ()
	{
		// Endless shows PlayerScore slot 0 alone; story shows slot 1 against the level's career
		// total, for example "2/3".
		if (isEndless) {
			coins.text = PlayerScore.GetScore (0).ToString ();
		} else {
			coins.text = PlayerScore.GetScore (1).ToString () + "/" + GlobalManager.instance.careerController.GetCareerSumByName (GlobelMember.LoadedLevel);
		}
	}
	void ScoreAdd (int plus)
	{
		GlobelMember.GameScore += plus;
	}
	/// <summary>
	/// 改方法为玩家吃到关卡中的金币进行调用，增加每秒中吃到的金币，以及一个金币弹出动画后飞到具体UI的实现
	/// </summary>
	/// <param name="plus">Plus.</param>
	public void PlusEffect (int plus)
	{
		// Each coin adds its value to totalCoin and a flat 10 to GameScore, then refreshes the
		// label.
		totalCoin += plus;
		ScoreAdd (10);
		UpdateGameScore ();
		GameObject g = (GameObject)Instantiate (ps, ps.transform.position, ps.transform.rotation);
		// The clone is parented under "thePanel", which must exist in the scene.
		g.transform.parent = GameObject.Find ("thePanel").transform;
		g.GetComponent<PlusActionGo> ().getIn (plus);
	}
	void PauseGame ()
	{
        NotificationCenter.DefaultCenter.PostNotification(this,"GamePause");
		// Swapping the two colliders leaves only one of Pause and Continue clickable.
		GameObject.Find ("Pause").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("Continue").GetComponent<Collider> ().enabled = true;
	}
	void ResumeGame ()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, "GameResume");
		GameObject.Find ("Pause").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("Continue").GetComponent<Collider> ().enabled = false;
	}
	public void QuitGame ()
	{
		// Restores the time scale in case a pause had set it to 0, since the loading scene would
		// otherwise stay frozen.
		Time.timeScale = 1;
		if (isEndless) {
			ClearEndlessData ();
		}
		ClearPlayerData ();
		UserTempData.ClearUserTempData ();
		Collection.Clear ();
		GlobelMember.LoadScene = "MainMenu";
		Application.LoadLevel ("GameLoadingScene");
		UIAndDateBinding.ShowBannerAd (false);
		UIAndDateBinding.ShowInterstitialAd (true);
	}
	public void RetryGame ()
	{
		Time.timeScale = 1;
		// The static segment list is cleared so that NextSegment rebuilds it for the next map
		// name.
		if (isEndless) {
			ClearEndlessData ();
			GlobelMember.LoadedLevel = GlobelMember.map.getNextMapName_fivemap ();
			GlobelMember.LoadLevel_Endless = GlobelMember.LoadedLevel;
		}
		ClearPlayerData ();
		UserTempData.ClearUserTempData ();
		Collection.Clear ();
		PlayerScore.ClearScore ();
		// Either scene is reached through GameLoadingScene, with LoadScene naming the target.
		if (Application.loadedLevelName == "NewPlayerManual") {
			GlobelMember.LoadScene = "NewPlayerManual";
			Application.LoadLevel ("GameLoadingScene");
		} else {
			GlobelMember.LoadScene = "MainGame3D";
			Application.LoadLevel ("GameLoadingScene");
		}
	}
	private void SlowDown ()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, "SlowDown");
	}
	private void SlowDownBack ()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, "SlowDownBack");
	}
	public bool IsEndless ()
	{
		return isEndless;
	}
	public void GamePause ()
	{
		// Reached through the GamePause notification, which PauseGame and GamePauseMiddleControl
		// post.
		gamePlayState = GamePlayState.PAUSE;
		isGamePause = true;
	}
	/// <summary>
	/// Resumes the game.
	/// </summary>
	public void GameResume ()
	{
		// After a relive pause, resuming also posts showView11.
		if (lastReliveState == GamePlayState.RELIVE) {
			NotificationCenter.DefaultCenter.PostNotification (this, "showView11");
		}
		gamePlayState = GamePlayState.PLAY;
		isGamePause = false;
	}
	public bool IsGamePause ()
	{
		return isGamePause;
	}
	/// <summary>
	/// Called when the object becomes enabled and active.
	/// </summary>
	void OnEnable ()
	{
		// isPause starts true each time the object is enabled, and OnApplicationPause toggles it.
		isPause = true;
	}
	/// <summary>
	/// Raises the apell resource pause event.
	/// </summary>
	void OnApplicationPause ()
	{
		// Ignored once the game is over.
		if (isGameOver) {
			return;
		}
		// Calls alternate: when isPause is set, the flag is cleared (hiding the relive view if one
		// is up); on the next call the return-to-game UI is shown.
		if (isPause) {
			isPause = false;
			if (lastReliveState == GamePlayState.RELIVE) {
				NotificationCenter.DefaultCenter.PostNotification (this, "hideView");
			}
		} else {
			// In the tutorial level, once the manual is finished, nothing is shown.
			if (GlobelMember.LoadedLevel == "y0n" && GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().isFinishedNewPlayerManual) {
				return;
			}
			// After a buy event the UI is told so and the state returns to nomorl; isPause stays
			// false here.
			if (GlobelMember.myGameStat == MyGameStat.buyEvent) {
				GameObject.Find ("Anchor  Center Controller").GetComponent<GameUIController> ().event_ApplicationBackToGame (MyGameStat.buyEvent, this);
				GlobelMember.myGameStat = MyGameStat.nomorl;
			} else {
				GameObject.Find ("Anchor  Center Controller").GetComponent<GameUIController> ().event_ApplicationBackToGame (MyGameStat.nomorl, this);
				isPause = true;
			}
		}
	}
	private void GameResumeMiddleControl ()
	{
		// The tutorial level resumes locally instead of posting GameResume.
		if (GlobelMember.LoadedLevel == "y0n") {
			if (GlobalManager.instance.playerInfoController.GetIsStudy ()) {
				GameObject.Find ("Prefab_GamePause").GetComponent<GamePauseControl> ().hideBtnPause ();
			}
			// The time scale is restored only when the manual is not in its own pause state, so
			// that its pause is kept.
			if (GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().manualState != ManualState.PAUSE) {
				Time.timeScale = 1;
			}
			GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().isPause = false;
			AudioListener.volume = 1;
			//教学引导中机器人复活后暂停游戏，指引时长状态，特殊处理(结束暂停状态的同时，显示剩余的复活时间)
			if (GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().isDead) {
				NotificationCenter.DefaultCenter.PostNotification (this, "ShowNewPlayerManualSaveMeButton");
			}
		} else {
			NotificationCenter.DefaultCenter.PostNotification (this, "GameResume");
		}
	}
	private void GamePauseMiddleControl ()
	{
		// Mirror of GameResumeMiddleControl: the tutorial stops time and mutes audio locally;
		// other levels post GamePause.
		if (GlobelMember.LoadedLevel == "y0n") {
			if (GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().manualState != ManualState.PAUSE) {
				Time.timeScale = 0;
			}
			GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().isPause = true;
			AudioListener.volume = 0;
			if (GlobalManager.instance.playerInfoController.GetIsStudy ()) {
				GameObject.Find ("Prefab_GamePause").GetComponent<GamePauseControl> ().showView (true);
			}
			//教学引导中机器人复活后暂停游戏，指引时长状态，特殊处理(开始暂停状态的同时，隐藏剩余的复活时间)
			if (GameObject.Find ("NewPlayerManualControl").GetComponent<NewPlayerManualControl> ().isDead) {
				NotificationCenter.DefaultCenter.PostNotification (this, "HideNewPlayerManualSaveMeButton");
			}
		} else {
			NotificationCenter.DefaultCenter.PostNotification (this, "GamePause");
		}
	}
    
    
	// the begion life time of the game play scene (one per game life cycle)
	void FirstTimeInGamePlayScene ()
	{
		// Runs only while isFirstTimeInGamePlayScene is set; ClearPlayerData sets it and
		// changeScense clears it.
		if (!GlobelMember.isFirstTimeInGamePlayScene) {
			return;
		}
		
		GlobalManager.instance.shopController.SetShopLevel (5, 0);
	}
	public void changeScense (string lv)
	{
		GlobelMember.isFirstTimeInGamePlayScene = false;
	}
}
