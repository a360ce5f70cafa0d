/*
 * Runs the tutorial as a state machine over manualState. A ManualPoint pauses time and passes in
 * its settings. A touch in PAUSE resumes time and performs the taught jump, and an optional
 * CANJUMPTIME window accepts further jumps before control drops to NOTCONTROL. The class also
 * handles relive, finish and quit notifications. Relive moves the player back to the last relive
 * point and posts ReActiveManualPoint so points ahead fire again. Start turns off the player's own
 * finger control, so touches act only through this class.
 */
using UnityEngine;

public class NewPlayerManualControl : MonoBehaviour
{
    public ManualState manualState;
    /// <summary>
    /// Stays at the origin until a point with isRelivePoint is reached; ReliveNewPlayer places the
    /// player relative to it.
    /// </summary>
    public Vector3 lastRelivePoint = new Vector3(0, 0, 0);
    public GameObject bodhi;
    public bool isLimitedRun;
    public bool isCanJumpTwoUp;
    public float canJumpTwoUpTime;
    public bool isPause;
    public bool isFinishedNewPlayerManual;
    public bool isDead;
    public GameObject Manual;
    public UILabel manualText;
    public UILabel finishText;
    public UILabel continueText;
    public GameObject UIBackground;
    public GameObject continueButton;
    public GameObject Hand;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "TimePause");
        NotificationCenter.DefaultCenter.AddObserver(this, "ReliveNewPlayer");
        NotificationCenter.DefaultCenter.AddObserver(this, "FinishedNewPlayerManual");
        NotificationCenter.DefaultCenter.AddObserver(this, "pm_GoToMainMenuScene");
        Manual.SetActive(false);
        UIBackground.SetActive(false);
        Hand.SetActive(false);
        bodhi = GameObject.Find("Bodhi");
        bodhi.GetComponent<NewFingerControl>().canControl = false;
        StopControl();
    }

    void Update()
    {
        if (isPause)
        {
            return;
        }
        // Only the Began phase counts, so a held finger acts once, while several new touches in
        // one frame each act.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                if (manualState == ManualState.PAUSE)
                {
                    TimeResume();
                    // At a limited-run point, time resumes without the player jumping.
                    if (!isLimitedRun)
                    {
                        BodhiControl bodhiControl = bodhi.GetComponent<BodhiControl>();
                        // Riding states jump through JumpPress on the root's NewFingerControl.
                        // Other states use DoJumpStuff, with mode 0 after a pause and mode 1
                        // inside the jump window.
                        if (bodhiControl.theRunState == bodhiRunState.ostrich || bodhiControl.theRunState == bodhiRunState.motorcycle || bodhiControl.theRunState == bodhiRunState.skateboard || bodhiControl.theRunState == bodhiRunState.rabbit)
                        {
							bodhi.transform.root.GetComponent<NewFingerControl>().JumpPress();
                        }
                        else
                        {
                            bodhi.GetComponent<NewFingerControl>().DoJumpStuff(touch, 0); //如果这个点是受限制的话，不允许操作
                        }
                    }
                    if (isCanJumpTwoUp)
                    {
                        SetCanJumpTime(canJumpTwoUpTime);  //如果这个点允许可以二次跳，那么回到canjump状态之前允许二次按钮操作
                    }
                }
                else if (manualState == ManualState.CANJUMPTIME)
                {
                    BodhiControl bodhiControl = bodhi.GetComponent<BodhiControl>();
                    if (bodhiControl.theRunState == bodhiRunState.ostrich || bodhiControl.theRunState == bodhiRunState.motorcycle || bodhiControl.theRunState == bodhiRunState.skateboard || bodhiControl.theRunState == bodhiRunState.rabbit)
                    {
						bodhi.transform.root.GetComponent<NewFingerControl>().JumpPress();
                    }
                    else
                    {
                        bodhi.GetComponent<NewFingerControl>().DoJumpStuff(touch, 1);
                    }
                }
            }
        }
    }
    //记号点控制
    public void ManualPointControl(ManualPoint mp)
    {
        if (mp.isLimitedRunPoint)
        {
            isLimitedRun = true;
        }
        else
        {
            isLimitedRun = false;
        }

        if (mp.isOpenJumpTwoUp)
        {
            isCanJumpTwoUp = true;
            canJumpTwoUpTime = mp.canJumpTwoUpTime;
        }
        else
        {
            isCanJumpTwoUp = false;
        }

        if (mp.isRelivePoint)
        {
            lastRelivePoint = mp.transform.position;
        }

        DisplayManual(mp.pointID);
    }
    //跳跃状态控制
    //进入canJump状态，存在一段时间，如果按下主角则跳起，如果主角一直不跳，则动作移动到manual点之后
    private void SetCanJumpTime(float canJumpTime)
    {
        // Cleared so each point opens the window at most once; ManualPointControl must set it
        // again for another window.
        isCanJumpTwoUp = false;
        // Cancels a pending StopControl so an earlier window's timer cannot cut this one short.
        // Invoke runs on scaled time, so the countdown halts while timeScale is 0.
        this.CancelInvoke("StopControl");
        manualState = ManualState.CANJUMPTIME;
        this.Invoke("StopControl", canJumpTime);
    }
    //返回这记号点状态
    private void ResetManualData()
    {
        isLimitedRun = false;
        isCanJumpTwoUp = false;
    }
    //时间暂停
    public void TimePause()
    {
        // timeScale 0 freezes physics and scaled timers, but Update still runs, which is how the
        // next touch can resume.
        Time.timeScale = 0f;
        manualState = ManualState.PAUSE;
    }
    //时间继续
    public void TimeResume()
    {
        Time.timeScale = 1f;
        manualState = ManualState.LEARN;
        HideManual();   //时间继续时附注隐藏
    }
    //停止操作
    public void StopControl()
    {
        manualState = ManualState.NOTCONTROL;
    }
    //继续操作
    public void ResumeControl()
    {
        manualState = ManualState.LEARN;
    }
    //显示指导文字
    public void DisplayManual(int manualID)
    {
        if (manualID == -1)
        {
            return;
        }
        manualText.text = GlobalManager.instance.languageController.GetLanguageByID(manualID, null);
        Manual.SetActive(true);
        UIBackground.SetActive(true);
        Hand.SetActive(true);
    }

    public void HideManual()
    {
        Manual.SetActive(false);
        UIBackground.SetActive(false);
        Hand.SetActive(false);
    }
    //死亡复活
    public void ReliveNewPlayer()
    {
        ResetManualData();
        // Puts the player 100 units behind and 20 above the saved point, in a falling state.
        bodhi.transform.position = lastRelivePoint + new Vector3(-100, 20, 0);
        bodhi.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.jumpDown);
        TimeResume();
        // Posted after the move, so each ManualPoint compares against the new position.
        NotificationCenter.DefaultCenter.PostNotification(this, "ReActiveManualPoint");
        ResetAllThingsState();
        isDead = false;
    }
    //复位猴子状态
    public void ResetAllThingsState()
    {
        // Scans every GameObject. Each one named JointPrivot needs a Trigger child with
        // touchAndWave and a Props hand_arm child with an animation named traction.
        foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.name == "JointPrivot")
            {
                go.transform.FindChild("Trigger").GetComponent<touchAndWave>().hasCatch = false;
                go.transform.FindChild("Props hand_arm").animation.Play("traction");
            }
        }
    }

    public void FinishedNewPlayerManual()
    {
        // Switches ads, freezes the camera so the victory animation plays in place, fills the
        // finish texts from language ids 77 and 78, and clears the study flag so the tutorial is
        // marked done.
        UIAndDateBinding.ShowBannerAd(false);
        UIAndDateBinding.ShowInterstitialAd(true);
        bodhi.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.victory);
        Camera.main.gameObject.GetComponent<CameraMoveControl>().canMove = false;//完成游戏后，相机固定，好让bodhi开心跳
        finishText.text = GlobalManager.instance.languageController.GetLanguageByID(77, null);
        continueText.text = GlobalManager.instance.languageController.GetLanguageByID(78, null);
        continueButton.SetActive(true);
        isFinishedNewPlayerManual = true;
        bodhi.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.victory);
        GlobalManager.instance.playerInfoController.SetIsStudy(false);
    }

    private void pm_GoToMainMenuScene()
    {
        GameObject.Find("MainGameControl").GetComponent<MainGameControl>().QuitGame();
    }
}
