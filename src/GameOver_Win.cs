/*
 * Drives the career win screen. Start calls showCareerResult, which shows collected/total on
 * lb_coin and turns that ratio into 0 to 3 stars. It then picks and arranges the buttons, saves
 * the star level, and schedules a point count and the star animation. Each beginBlick call uses
 * blinkIndex to animate the next pair of startPos and endPos entries, followed by a panel shake, a
 * sound and a particle effect. The button handlers restart, go to the menu or advance to the next
 * level.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System;

public class GameOver_Win : MonoBehaviour
{

	/// <summary>
	/// Stars to award, 0 to 3, from getStarCount.
	/// </summary>
	private int showStarCount = 0;
	private int _curStarCount = 0;
	public GameOverSoundManage sm;

	public GameObject go_btn3;
	public GameObject go_btn4;

	public GameObject go_btn3_menu;
	public GameObject go_btn3_again;
	public GameObject go_btn3_share;

	public GameObject go_btn4_menu;
	public GameObject go_btn4_again;
	public GameObject go_btn4_next;
	public GameObject go_btn4_share;

	private String filePath;

	public GameObject[] startPos;

	public GameObject[] endPos;



	/// <summary>
	/// Index of the next star for beginBlick; it advances by one per call.
	/// </summary>
	private int blinkIndex = 0;

	public GameObject shakePanel;

	public UILabel lb_coin;

	private int curCoin = 0;

	private int curIndex = 0;

	string nextGame = string.Empty;

	string fileName = "missionconfig.xml";

	float starLife = 0.15f;
	/// <summary>
	/// Seconds per shake step, and units moved per step.
	/// </summary>
	float shakeTime = 0.01f;
	float shakeDistance = 15f;

	/// <summary>
	/// Number of addPoint steps.
	/// </summary>
	private int totalCount = 20;
	// Use this for initialization
	void Start()
	{
		showCareerResult();
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, this.btnClick_Menu));

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void showCareerResult()
	{

		int sumstar = GlobalManager.instance.careerController.GetCareerSumByName(GlobelMember.LoadedLevel);
		int star = PlayerScore.GetScore(1);
		string curScense = GlobelMember.LoadedLevel;

		sm = GameObject.Find("GameOverSound").GetComponent<GameOverSoundManage>();
		lb_coin.text = star + "/" + sumstar;
		_curStarCount = star;
		// An empty result means there is no next level, which makes initUI show the three-button
		// group.
		nextGame = GlobalManager.instance.careerController.GetNextCareerNameByName(curScense);
		showStarCount = getStarCount(star, sumstar);
		initUI();
		Invoke("PointCount", 0);
		// starBlink adds 0.3 + 0.6*i to this 0.5 s delay, so stars appear 0.8, 1.4 and 2.0 s after
		// this call.
		Invoke("starBlink", 0.5f);

		GlobalManager.instance.careerController.SetCareerStarLevelByName(GlobelMember.LoadedLevel, showStarCount);

	}

	/// <summary>
	///  测试用结果展示
	/// </summary>
	public void showCareerResult_TestStar()
	{

		// Preview path: it forces three stars with a 0/0 count, leaves nextGame unset and stores
		// no star level.
		int sumstar = 0;
		int star = 0;
		string curScense = GlobelMember.LoadedLevel;

		sm = GameObject.Find("GameOverSound").GetComponent<GameOverSoundManage>();
		lb_coin.text = star + "/" + sumstar;
		_curStarCount = star;
		showStarCount = 3;
		initUI();
		Invoke("PointCount", 0);
		Invoke("starBlink", 0.5f);



	}

	/// <summary>
	/// Shows the three-button group when there is no next level and the four-button group
	/// otherwise. Without a social SDK (AppSDKType None) the share buttons are hidden and the rest
	/// are re-spaced: menu and again sit at x -94.35 and 94.35, or menu, again and next at -200, 0
	/// and 200.
	/// </summary>
	private void initUI()
	{

		if (String.IsNullOrEmpty(nextGame))
		{
			go_btn3.SetActive(true);
			go_btn4.SetActive(false);
		}
		else
		{
			go_btn3.SetActive(false);
			go_btn4.SetActive(true);
		}

		if (xSocialManager.instance.AppSDKType == SocialType.None)//单机版
		{
			go_btn3_share.SetActive(false);

			go_btn4_share.SetActive(false);

			go_btn3_again.transform.localPosition = new Vector3(94.35f, -215.1817f, 0);

			go_btn3_menu.transform.localPosition = new Vector3(-94.35f, -215.1817f, 0);

			go_btn4_menu.transform.localPosition = new Vector3(-200f, -215.1817f, 0);

			go_btn4_again.transform.localPosition = new Vector3(0f, -215.1817f, 0);

			go_btn4_next.transform.localPosition = new Vector3(200, -215.1817f, 0);
		}
		else
		{
			go_btn3_share.SetActive(true);

			go_btn4_share.SetActive(true);

		}

	}

	/// <summary>
	/// 初始化文件路径
	/// </summary>
	private string initFilePath()
	{
		// Also stores the path in filePath, which getTotalCoin passes to XmlDocument.Load.
		filePath = Application.streamingAssetsPath + "/Shop/" + fileName;
		return filePath;
	}

	/// <summary>
	/// 获取总体金币数量
	/// </summary>
	/// <param name="curScense"></param>
	/// <returns></returns>
	private int getTotalCoin(string curScense)
	{

		// Scans the children of root in missionconfig.xml. A node whose third child's text equals
		// the scene name returns its fourth child parsed as an int. The result is 0 when the file
		// is missing or no node matches, and a non-numeric value makes int.Parse throw.
		if (File.Exists(initFilePath()))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(filePath);
			XmlNodeList nodeList = xmlDoc.SelectSingleNode("root").ChildNodes;
			foreach (XmlNode xn in nodeList)
			{

				if (xn.ChildNodes[2].InnerText == curScense)
				{
					return int.Parse(xn.ChildNodes[3].InnerText);
				}

			}
		}
		else
		{

		}

		return 0;
	}

	private int getStarCount(int curStarCount, int sumStar)
	{

		// Thresholds: above 0.98 gives 3, above 0.95 gives 2, above 0.9 gives 1. 97 of 100 is
		// 0.97, so 2 stars; 90 of 100 is exactly 0.9, so 0. With sumStar 0 the float division
		// gives NaN for 0/0, hence 0 stars, or infinity for a positive count, hence 3.
		float radio = (float)curStarCount / sumStar;

		int starLevel = 0;
		if (radio > 0.98)
		{
			starLevel = 3;
		}
		else if (radio > 0.95)
		{
			starLevel = 2;
		}
		else if (radio > 0.9)
		{
			starLevel = 1;
		}
		else
		{
			starLevel = 0;
		}

		return starLevel;
	}

	/// <summary>
	/// 显示星星
	/// </summary>
	private void starBlink()
	{
		float time = 0f;
		for (int i = 0; i < showStarCount; i++)
		{
			time = 0.3f + i * 0.6f;
			Invoke("beginBlick", time);
		}

	}

	private void stopStarSound()
	{
		this.GetComponent<AudioSource>().Stop();
	}
	/// <summary>
	/// 执行星星从空白到满值
	/// </summary>
	private void beginBlick()
	{

		// startPos and endPos need an entry for each shown star. Over starLife (0.15 s) the star
		// tweens to its end object's scale and position. The shake starts as the tween ends, and
		// the effect is spawned at the end position and parented under this screen.
		startPos[blinkIndex].SetActive(true);
		TweenScale.Begin(startPos[blinkIndex], starLife, endPos[blinkIndex].transform.localScale);

		TweenPosition.Begin(startPos[blinkIndex], starLife, endPos[blinkIndex].transform.localPosition);
		Invoke("shakeScreen", starLife);

		sm.playStarSound(blinkIndex);

		GameObject starEffect = (GameObject)Instantiate(Resources.Load("Effect/14/CFX2_PickupStar2"), endPos[blinkIndex].transform.position, Quaternion.identity);
		starEffect.transform.parent = this.transform;
		starEffect.transform.localRotation = endPos[blinkIndex].transform.localRotation;
		blinkIndex++;

	}

	//抖动屏幕
	private void shakeScreen()
	{

		// The paired increments leave odd multipliers. This schedules up, down, down, up, up, down
		// at 0.01, 0.03, 0.05, 0.07, 0.09 and 0.11 s, then shakeOver at 0.13 s. Each step tweens
		// 15 units from wherever the panel is at that moment.
		int i = 1;

		Invoke("shakeUp", shakeTime * i++);
		i++;
		Invoke("shakeDown", shakeTime * i++);
		i++;
		Invoke("shakeDown", shakeTime * i++);
		i++;
		Invoke("shakeUp", shakeTime * i++);
		i++;
		Invoke("shakeUp", shakeTime * i++);
		i++;
		Invoke("shakeDown", shakeTime * i++);
		i++;
		Invoke("shakeOver", shakeTime * i);
	}

	private void shakeUp()
	{
		TweenPosition.Begin(shakePanel, shakeTime, new Vector3(shakePanel.transform.localPosition.x, shakePanel.transform.localPosition.y + shakeDistance, shakePanel.transform.localPosition.z));
	}
	private void shakeDown()
	{
		TweenPosition.Begin(shakePanel, shakeTime, new Vector3(shakePanel.transform.localPosition.x, shakePanel.transform.localPosition.y - shakeDistance, shakePanel.transform.localPosition.z));
	}
	private void shakeOver()
	{
		// Snaps the panel to the origin, so its resting local position must be zero.
		shakePanel.transform.localPosition = Vector3.zero;
	}

	private void PointCount()
	{

		// Ticks every 0.1 s starting at once; addPoint cancels itself after totalCount ticks.
		InvokeRepeating("addPoint", 0, 0.1f);

	}
	/// <summary>
	/// 计分
	/// </summary>
	private void addPoint()
	{

		// Integer division drops the remainder: 97 collected gives 4 per tick and a curCoin of 80
		// after twenty ticks. Fewer than 20 collected adds 0.
		int addnum = _curStarCount / totalCount;

		curIndex++;

		curCoin += addnum;

		if (curIndex >= totalCount)
		{
			CancelInvoke("addPoint");
		}
	}

	/// <summary>
	/// Formats seconds as two-digit hours:minutes:seconds, so 3725 gives 01:02:05. Hours above 99
	/// print more digits.
	/// </summary>
	private string changeNumToTime(int seconds)
	{
		int hour = seconds / 3600;
		int minute = (seconds % 3600) / 60;
		int second = seconds % 60;


		string time = string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second);

		return time;
	}

	void btnClick_Restart()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "GameResume");
		GameObject.Find("MainGameControl").GetComponent<MainGameControl>().RetryGame();
	}

	void btnClick_Menu()
	{
		// The destination goes into GlobelMember.LoadScene before GameLoadingScene loads.
		GlobelMember.IsWin = true; //成功
		GlobelMember.LoadScene = "MainMenu";
		Application.LoadLevel("GameLoadingScene");
	}
	void btnClick_Next()
	{
		// LoadedLevel already names the next level when RetryGame is called.
		GlobelMember.LoadedLevel = nextGame;
		GameObject.Find("MainGameControl").GetComponent<MainGameControl>().RetryGame();
	}

	void btnClick_Share()
	{
	}
};
