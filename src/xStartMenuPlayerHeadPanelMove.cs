/*
 * Toggles a login panel. The first show slides panelMove from (0, 180, 0) to its origin over
 * coolDownTime; the next show snaps it back and reveals panelTip. initicon shows either the two
 * login buttons or the logout button. reset returns the panel and both flags to their starting
 * state.
 */
using UnityEngine;

public class xStartMenuPlayerHeadPanelMove : MonoBehaviour {
    public GameObject btn_facebook;
    public GameObject btn_weibo;
    public GameObject btn_logout;

    public GameObject panelMove;
    public GameObject panelTip;

    private Vector3 moveStartPoint = new Vector3(0, 180, 0);
    private float coolDownTime = 0.5f;
    private float curCoolDownTime = 0;

    /// <summary>
    /// Lock held during the slide. Update releases it after coolDownTime, and show ignores calls
    /// until then.
    /// </summary>
    public bool isLoginShowing = false;
    /// <summary>
    /// Selects which half of the toggle the next show performs.
    /// </summary>
    public bool isLoginShow = false;

    private int panelstate = 0;

	// Use this for initialization
	void Start () {
        reset();
	}

    public void initicon(bool isLogin)
    {
        if (isLogin)
        {
            btn_facebook.SetActive(false);
            btn_weibo.SetActive(false);
            btn_logout.SetActive(true);
            
        }
        else
        {
            btn_facebook.SetActive(true);
            btn_weibo.SetActive(true);
            btn_logout.SetActive(false);
        }
        resetPanelMove();
    }
	
	// Update is called once per frame
	void Update () {
        if (isLoginShowing)
        {
            curCoolDownTime += Time.deltaTime;
            if (curCoolDownTime >= coolDownTime)
            {
                isLoginShowing = false;
                curCoolDownTime = 0;
            }
        }
	}

    public void show()
    {
        if (isLoginShowing)
        {
            return;
        }
        if (!isLoginShow)
        {
            panelMove.SetActive(true);
            panelTip.SetActive(false);
            panelMove.transform.localPosition = moveStartPoint;
            // The tween length equals the lock time, so a second tap cannot interrupt the slide.
            TweenPosition.Begin(panelMove, coolDownTime, Vector3.zero);
            isLoginShowing = true;
        }
        else
        {
            panelMove.transform.localPosition = moveStartPoint;
            panelTip.SetActive(true);
            
        }
        // Flipped on both branches, so calls alternate between slide-in and snap-back.
        isLoginShow = !isLoginShow;
    }

    private void resetPanelMove()
    {

    }

    public void reset()
    {
        panelMove.transform.localPosition = moveStartPoint;
        isLoginShowing = false;
        isLoginShow = false;
        curCoolDownTime = 0;
    }

    private void showMoveLogout()
    {

    }

    private void showMoveLogin()
    {

    }
}
