/*
 * Switches the game-over UI between the win, lose and endless result panels and handles the
 * endless screen's buttons. showView stores the GameUIController it is given, which the share
 * handlers use later, then shows one panel through manageResult. hideView and backView toggle the
 * whole object.
 */
using UnityEngine;
public class UIGameOver : MonoBehaviour
{



    private GameUIController _gc; 

    public GameObject result_win;

    public GameObject result_lose;

    public GameObject result_less;

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 游戏结束后  GUI部分显示 分两种类型 普通是继续 再来一次 完成是  下一关卡 再来一次....
    /// </summary>
    /// <param name="type">去先去类型</param>
    public void showView(gameOverType type,GameUIController _gc)
	{
        this._gc = _gc;
        // Only endless, win and lose reach manageResult; any other value changes nothing but the
        // stored controller.
        switch (type)
        {
            case gameOverType.endless:
                manageResult(gameOverType.endless);
                break;

            case gameOverType.win:
                manageResult(gameOverType.win);
                break;

            case gameOverType.lose:
                manageResult(gameOverType.lose);
                break;

        }

    }


    /// <summary>
    ///     去先上游戏结束界面 在游戏中死掉时调用 
    /// </summary>
    public void hideView()
    {
        this.gameObject.SetActive(false);

    }


    /// <summary>
    /// 获得 游戏结束UI GUI 界面显示
    /// </summary>
    public void backView()
    {
        this.gameObject.SetActive(true);

    }

    /// <summary>
    /// Keeps at most one panel active. hide turns all three off, and every type other than win,
    /// endless and hide shows the lose panel.
    /// </summary>
    public void manageResult(gameOverType type)
    {
        if (type == gameOverType.win)
        {
            result_win.SetActive(true);
            result_lose.SetActive(false);
            result_less.SetActive(false);

        }
        else if (type == gameOverType.endless)
        {
            result_win.SetActive(false);
            result_lose.SetActive(false);
            result_less.SetActive(true);
        }
        else if (type == gameOverType.hide)
        {
            result_win.SetActive(false);
            result_lose.SetActive(false);
            result_less.SetActive(false);
        }
        else
        {
            result_win.SetActive(false);
            result_lose.SetActive(true);
            result_less.SetActive(false);
        }

    }

    #region 无尽模式下结算界面的逻辑 

    private void btnLess_play()
    {
        // GameResume is posted before MainGameControl is asked to retry.
        NotificationCenter.DefaultCenter.PostNotification(this, "GameResume");
        GameObject.Find("MainGameControl").GetComponent<MainGameControl>().RetryGame();

    }


    private void btnLess_friend()
    {
    }

    private void btnLess_Home()
    {
        GameObject.Find("MainGameControl").GetComponent<MainGameControl>().QuitGame();
    }
    #endregion


    /// <summary>
    /// Both share handlers need showView to have run first, because _gc is set only there; before
    /// that they throw NullReferenceException.
    /// </summary>
    private void click_shareFriend()
    {
        _gc.event_showGameSocial(GameType.endless);
    }

    private void btnClick_Share()
    {
        _gc.event_showGameSocial(GameType.career);
    }
};
