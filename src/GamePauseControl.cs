/*
 * Drives the in-game pause UI. On start it hides the pause button until a "CameraFadeEffectOver"
 * notification arrives, picks the career or endless pause panel, and parks that panel 500 units to
 * the right of its editor position. btnPause broadcasts "GamePauseMiddleControl", slides the panel
 * into view over 0.5 s, hides the stop and point objects and shows the mask; btnGoOn reverses each
 * of those steps and broadcasts "GameResumeMiddleControl". After each of the two, the Escape key
 * is rebound through EscapeKeyInfo.DelaySetKeyActivity to the opposite action, so Escape toggles
 * between pausing and resuming. initPanel must run before initPosition, because initPosition reads
 * the panel that initPanel chose.
 */
using UnityEngine;

public class GamePauseControl : MonoBehaviour 
{
	public GameObject gamesetting;

	public GameObject sp_star;

	/// <summary>
	/// Set by initPanel to one of the two panels below, so btnPause and btnGoOn only work after
	/// Start has run.
	/// </summary>
	private Transform PausePanel;
	public Transform PausePanel_career;
	public Transform PausePanel_endless;

	public GameObject go_Stop;
	public GameObject go_point;
	public GameObject maskBgObj;

	/// <summary>
	/// PointShow is the chosen panel's editor position and PointHide is the same position shifted
	/// +500 on x; initPosition captures both once.
	/// </summary>
	Vector3 PointShow;
	Vector3 PointHide;
	/// <summary>
	/// Raised when a tween or the settings panel starts; Update clears it once moveTime (0.5 s, the
	/// same length as the tweens) has passed.
	/// </summary>
	bool isPanelMoving=false;
	
	float curMoveTime = 0f;
	float moveTime = 0.5f;
	
	public UIImageButton[] btnListArr;
	public UIButton[] btnList;

	// Use this for initialization
	void Start () 
	{
		// Registers this component so the notification is delivered to CameraFadeEffectOver, and
		// the pause button stays hidden until then.
		NotificationCenter.DefaultCenter.AddObserver(this,"CameraFadeEffectOver");
		CameraFadeEffectStart();
		initPanel();
		initPosition();
		// At first, Escape acts as the pause button.
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0,btnPause));
	}
	
	void CameraFadeEffectStart()
	{
		hideBtnPause();
	}
	/// <summary>
	/// 建议CameraFadeInView中的fadeInOut动画结束后才发送此消息
	/// </summary>
	void CameraFadeEffectOver()
	{
		showBtnPause();
	}

	// Update is called once per frame
	void Update () 
	{
		if(isPanelMoving)
		{
			curMoveTime += Time.deltaTime;
			// Example: at a deltaTime of 0.02, curMoveTime reaches 0.5 after 25 frames; the flag
			// then drops and the timer restarts from zero.
			if(curMoveTime >= moveTime)
			{
				isPanelMoving=false;
				curMoveTime = 0f;
			}
		}

	}
	void initPanel()
	{
		// The scene object must be named exactly "MainGameControl"; otherwise Find returns null
		// and this line throws.
		bool isEndless = GameObject.Find ("MainGameControl").GetComponent<MainGameControl>().IsEndless();

		if (isEndless) 
		{
			PausePanel = PausePanel_endless ;
			PausePanel_endless.gameObject.SetActive (true);
			PausePanel_career.gameObject.SetActive (false);
		} 
		else 
		{
			PausePanel = PausePanel_career ;
			PausePanel_endless.gameObject.SetActive (false);
			PausePanel_career.gameObject.SetActive (true);
		}
		
	}
	void initPosition()
	{
		PointShow = PausePanel.localPosition;
		// Example: a panel placed at (120, 0, 0) is shown at (120, 0, 0) and hidden at (620, 0,
		// 0).
		PointHide = new Vector3(PausePanel.localPosition.x+500,PausePanel.localPosition.y,PausePanel.localPosition.z);
		
		// The panel starts off-screen, so the first btnPause slides it in.
		PausePanel.localPosition = PointHide;

		bool isEndless = GameObject.Find ("MainGameControl").GetComponent<MainGameControl>().IsEndless();
		if (isEndless) 
		{

			// The star sprite is shown only in career mode.
			sp_star.SetActive(false);

		} 
		else 
		{
			sp_star.SetActive(true);
		}


	}
	
	void showTheEndLessPoint()
	{
	}


	public void showView(bool isNew)
	{
		if (isNew) 
		{
			foreach (UIButton item in btnList) 
			{
			}


			// When isNew is true, every image button is put into its UnClick state.
			foreach (UIImageButton item in btnListArr) 
			{
				item.UnClick = true;
			}
			
			
		}
	}


	public void btnPause()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,"GamePauseMiddleControl");

		isPanelMoving = true;
		TweenPosition.Begin(PausePanel.gameObject, 0.5f, PointShow);

		go_Stop.SetActive(false);
		go_point.SetActive(false);

		if(maskBgObj != null)
		{
				maskBgObj.gameObject.SetActive(true);
		}

        // StartCoroutine needs an active GameObject, so Escape is rebound only while this object
        // is active.
        if (gameObject.active)
        {
           
			StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0,btnGoOn));
        }
	}
	
	void showSettingEvent()
	{
		isPanelMoving = true;
		
		// The object name contains two spaces and must match the scene exactly.
		GameUIController gameUI = GameObject.Find("Anchor  Center Controller").GetComponent<GameUIController>();	
		gameUI.event_showGameSetting();

		if(maskBgObj != null)
		{
			maskBgObj.gameObject.SetActive(true);
		}
	}

	public void hideSettingPanel()
	{
		// Closes the settings object and reactivates this one; the pause panel keeps whatever
		// position it had.
		isPanelMoving = true;
		gamesetting.SetActive (false);
		gameObject.SetActive (true);
	}


	public void showBtnPause()
	{
		go_Stop.SetActive(true);
	}

	public void hideBtnPause()
	{
		go_Stop.SetActive(false);
	}
	
	void btnGoOn()
	{
		go_Stop.SetActive(true);
		go_point.SetActive(true);
		
		NotificationCenter.DefaultCenter.PostNotification(this,"GameResumeMiddleControl");

		isPanelMoving = true;
		TweenPosition.Begin(PausePanel.gameObject, 0.5f, PointHide);
		
		
		if(maskBgObj != null)
		{
			maskBgObj.gameObject.SetActive(false);
		}

		// Escape goes back to acting as pause.
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0,btnPause));

	}
	
	void btnHome()
	{
		GameObject.Find("MainGameControl").GetComponent<MainGameControl>().QuitGame();
	}
	
	void btnRetry()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,"GameResume");
		GameObject.Find("MainGameControl").GetComponent<MainGameControl>().RetryGame();
	}
	
	void btnMenu()
	{
		// Sets the global win flag before quitting, which btnHome does not do.
		GlobelMember.IsWin = true;
		GameObject.Find ("MainGameControl").GetComponent<MainGameControl>().QuitGame();
	}
	
	void btnSetting()
	{
		showSettingEvent();
	}
	
	void btn_screenClick()
	{
		// A screen tap is turned into a "JumpEvent" broadcast.
		NotificationCenter.DefaultCenter.PostNotification(this,"JumpEvent");
	}
	/// <summary>
	/// EscapeKeyActivity implement method.
	/// </summary>
	public void EKA_btnPause()
	{
		// The Escape counterpart of btnPause: it only rebinds Escape to btnGoOn and does not show
		// the panel itself.
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0,btnGoOn));
	}
}
