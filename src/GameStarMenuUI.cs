/*
 * Runs the start menu. On start it fills the localized labels, subscribes to the language-change
 * event and puts the scene object named "Bodhi" into its menu pose. When GetIsStudy is set outside
 * debug builds it opens the new-player dialog; when GetIsStudy is not set it binds Escape to a
 * quit prompt. Awake moves the menu buttons 600 units left, and staggered Invoke calls slide them
 * back one at a time, with showSingleView and hideSingleView sharing goCurIndex. Mode buttons lock
 * themselves with hasClickBtn and hand off to mc. A login area switches between login and head
 * panels, and social callbacks download an avatar and cache it as a PNG for later loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStarMenuUI : MonoBehaviour
{

    /// <summary>
    /// Receives the mode choices: showCareer, showShop, loadEndLess, backEvent and the request to
    /// hide this menu.
    /// </summary>
    public GameStartMenuControl mc;

    public GameObject go_btnBack;
    /// <summary>
    /// Index i here also selects startPos[i] and endPos[i], so all three lists must keep the same
    /// length and order.
    /// </summary>
    public List<GameObject> go_btnMenu;

    //****add****
    public UILabel careerTxt;
    public UILabel endlessTxt;
    public UILabel shopTxt;

    public UILabel lb_tip;

    /// <summary>
    /// Resting positions captured in Awake; endPos holds the same points shifted 600 units along
    /// negative x, where the buttons wait before sliding in.
    /// </summary>
    private List<Vector3> startPos;
    private List<Vector3> endPos;

    //****share****
    public GameObject panelMove;
    public GameObject panelHead;
    public GameObject panelLogin;
    public GameObject panelRightTop;
    public GameObject panelLeftTop;
    public UITexture textureHead;
    public GameObject go_hand;
    /// <summary>
    /// When true, the next loginEvent(bool) call slides panelMove in; loginEvent flips it on every
    /// call that is not blocked.
    /// </summary>
    private bool isLoginShow;
    private float curCoolDownTime;
    /// <summary>
    /// Used both as the slide tween's duration and as the lockout that Update counts, so the lock
    /// ends when the tween does.
    /// </summary>
    private float coolDownTime = 0.5f;
    private bool isLoginShowing;

    /// <summary>
    /// Next button index for a staggered show or hide; reset to 0 before each batch and advanced by
    /// every scheduled call.
    /// </summary>
    private int goCurIndex;
    /// <summary>
    /// With three buttons the calls fire at 0, 0.15 and 0.3 seconds, and each starts a 0.2-second
    /// tween, so the slides overlap.
    /// </summary>
    private float showDelay = 0.15f;
    private float showTime = 0.2f;
    /// <summary>
    /// Set by the first career, endless or shop click so later clicks do nothing; only showView
    /// clears it.
    /// </summary>
    private bool hasClickBtn = false;

    void Awake()
    {
        startPos = new List<Vector3>();
        endPos = new List<Vector3>();

        // Records each button's placed position, then moves it to its shifted point, so the
        // buttons start there until showView slides them back.
        for (int i = 0; i < go_btnMenu.Count; i++)
        {
            startPos.Add(go_btnMenu[i].transform.localPosition);
            endPos.Add(go_btnMenu[i].transform.localPosition - new Vector3(600.0f, 0.0f, 0.0f));

            go_btnMenu[i].transform.localPosition = go_btnMenu[i].transform.localPosition - new Vector3(600.0f, 0.0f, 0.0f);
        }
    }



    /// <summary>
    /// Start calls this once directly, so the labels are filled before any language change is
    /// raised.
    /// </summary>
    void globalEventController_LanguageChangeEvent()
    {
        careerTxt.text = GlobalManager.instance.languageController.GetLanguageByID(4);
        endlessTxt.text = GlobalManager.instance.languageController.GetLanguageByID(3);
        shopTxt.text = GlobalManager.instance.languageController.GetLanguageByID(5);

        lb_tip.text = GlobalManager.instance.languageController.GetLanguageByID(146);
    }

    // Use this for initialization
    void Start()
    {
        GlobalManager.instance.globalEventController.LanguageChangeEvent += globalEventController_LanguageChangeEvent;

        globalEventController_LanguageChangeEvent();

        StartCoroutine(BodhiMainPos(0.0f));

        // The new-player dialog needs both GetIsStudy true and a non-debug build; its button goes
        // to OnNewhandBtn.
        if (GlobalManager.instance.playerInfoController.GetIsStudy() && !Debug.isDebugBuild)
        {
            GlobalManager.instance.dialogController.showNewHand(this.transform.parent.gameObject, OnNewhandBtn);
        }

        // Escape is bound to the quit prompt only when GetIsStudy is false.
        if (!GlobalManager.instance.playerInfoController.GetIsStudy())
        {
            StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(ShowQuitGameDialog)));
        }
    }

    //plug-in
    public void init()
    {
        initLoginPanel("yes");
        ModelUser.clear();
        UIAndDateBinding.ShareSDK_Logout();
    }

    // Update is called once per frame
    void Update()
    {
        // Counts the lockout after a login slide; once 0.5 seconds have passed, loginEvent(bool)
        // may run again.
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

    void OnDestroy()
    {
        // Removes the handler added in Start so the global event stops calling into this destroyed
        // component.
        GlobalManager.instance.globalEventController.LanguageChangeEvent -= globalEventController_LanguageChangeEvent;
    }

    /// <summary>
    /// 视图显示
    /// </summary>
    /// <param name="isOutDate">登录状态，是否过期</param>
    public void initLoginPanel(string isOutDate)
    {
        // Any value other than "yes" takes the logged-in branch; the social callbacks pass "no".
        if (isOutDate == "yes")//未登录状态或登录过期状态
        {
            panelHead.SetActive(false);
            panelLogin.SetActive(true);
            panelMove.SetActive(false);

            // The lockout is cleared first so loginEvent is not blocked; which branch it takes
            // depends on the current isLoginShow.
            isLoginShowing = false;
            curCoolDownTime = 0.0f;

            loginEvent(false);
        }
        else//登录状态
        {
            panelHead.SetActive(true);
            panelLogin.SetActive(false);
            panelMove.SetActive(false);

            isLoginShowing = false;
            isLoginShow = true;

            ModelSocialUser user = new ModelSocialUser();

            string uid = user.getUID();
            string token = user.getToken();

            // getFilePath also creates the user folder. The avatar is loaded from the local cache
            // only if an earlier download saved a PNG for this uid.
            string _imageURL = getFilePath(uid);

            ShareSDKCenter ssdk = new ShareSDKCenter();
            
            if (System.IO.File.Exists(_imageURL))
            {
                StartCoroutine(loadTexture(uid));
            }
        }
    }

    /// <summary>
    /// 登录动画播放
    /// </summary>
    /// <param name="isLogin"></param>
    private void loginEvent(bool isLogin)
    {
        // Returns early while a previous slide's lockout runs, so rapid taps do not restart the
        // tween.
        if (isLoginShowing)
            return;
        Vector3 initPos = new Vector3(0, 180, 0);
        // Either branch first puts panelMove at (0, 180, 0). If isLoginShow is set, panelMove is
        // activated and tweened to the origin over coolDownTime; otherwise the hand object is
        // shown instead.
        if (isLoginShow)
        {

            panelMove.SetActive(true);
            go_hand.SetActive(false);
            panelMove.transform.localPosition = initPos;
            TweenPosition.Begin(panelMove, coolDownTime, Vector3.zero);

            isLoginShowing = true;
        }
        else
        {
            panelMove.transform.localPosition = initPos;
            go_hand.SetActive(true);
        }

        //设置当前视图展现类型
        GameStartMenuMovePanel mp = panelMove.GetComponent<GameStartMenuMovePanel>();
        // The argument only picks which view the move panel shows; isLoginShow alone decides
        // whether it slides.
        if (isLogin)
        {
            mp.showView(true);
        }
        else
        {
            mp.showView(false);
        }

        // Successive calls alternate: true slides in and sets false, the next call resets and
        // shows the hand and sets true.
        isLoginShow = !isLoginShow;
    }

    /// <summary>
    /// 注销
    /// </summary>
    private void Social_Logout()
    {
        // Cleared before initLoginPanel so its loginEvent(false) call takes the reset branch and
        // ends with isLoginShow true.
        isLoginShow = false;

        //view初始化
        initLoginPanel("yes");

        //用户信息初始化
        ModelSocialUser.clear();
        UIAndDateBinding.ShareSDK_Logout();

        //好友信息清除
        ModelSocialFriend.clear();
    }

    /// <summary>
    /// Waits for the avatar download. On success it shows the texture, stores it as this user's
    /// cached PNG and switches to the head panel.
    /// </summary>
    private IEnumerator loginEvent(string imageURL, string userID)
    {

        WWW headimage = new WWW(imageURL);

        yield return headimage;// wait until the download is done //等到下载做
        if (!string.IsNullOrEmpty(headimage.error))
        {

        }
        else
        {
            Texture2D texture = headimage.texture;
            textureHead.material.mainTexture = texture;

            //存储
            string path = getFilePath(userID);
            
            // Replaces any earlier cached avatar for this user ID.
            if (System.IO.File.Exists(path)) {
                System.IO.File.Delete(path);
            }

            byte[] byt = texture.EncodeToPNG();
            System.IO.File.WriteAllBytes(path, byt);

            //面板效果
            panelMove.SetActive(false);
            panelHead.SetActive(true);
            panelLogin.SetActive(false);
            isLoginShow = true;

        }

    }

    /// <summary>
    /// Builds persistentDataPath/user/userID.png, creating the folder on first use so callers can
    /// write at once; userID "42" gives .../user/42.png.
    /// </summary>
    private string getFilePath(string userID)
    {
        //存储路径
        string path = Application.persistentDataPath + "/user/";
        
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }

        path = path + userID + ".png";
        return path;
    }

    private IEnumerator loadTexture(string userID)
    {

        //显示头像
        string _textureURL = getFilePath(userID);

        WWW _www = new WWW("file://" + _textureURL);
        
        yield return _www;
        if (_www.error != null)
        {
            Debug.Log(" --loadTexture err ---" + _www.error);
        }

        Texture2D _tempTexture = new Texture2D(128, 128);
        _www.LoadImageIntoTexture(_tempTexture);

        textureHead.material.mainTexture = _tempTexture;

    }

    //新浪微博登陆回调
    public void FeedBack_weibo(string imageURL, string userID)
    {
        // Switches to the logged-in panels at once, then downloads and caches the avatar in the
        // background.
        initLoginPanel("no");
        StartCoroutine(loginEvent(imageURL, userID));

    }

    //facebook登陆回调
    public void FeedBack_facebook(string imageURL, string userID)
    {

        // Same flow as FeedBack_weibo; both write the same cache path for a given user ID.
        initLoginPanel("no");
        StartCoroutine(loginEvent(imageURL, userID));

    }


    /// <summary>
    /// 显示左侧视图菜单
    /// </summary>
    public void showView()
    {
        // Each button is put back at its shifted point before scheduling, so the slide always
        // starts from the same place even after an interrupted hide.
        goCurIndex = 0;
        for (int i = 0; i < go_btnMenu.Count; i++)
        {
            go_btnMenu[i].transform.localPosition = endPos[i];
            // Delay is showDelay * i; for i = 2 the third button starts 0.3 seconds after this
            // call.
            Invoke("showSingleView", showDelay * i);
        }

        panelLeftTop.SetActive(true);

        go_btnBack.SetActive(false);

        // The right-top panel appears only when a social SDK type other than None is set.
        if (xSocialManager.instance.AppSDKType != SocialType.None)
        {
            panelRightTop.SetActive(true);
        }
        else
        {
            panelRightTop.SetActive(false);
        }

        hasClickBtn = false;
    }

    void resetMenu()
    {
        // Stops pending slide-in calls so a click during the stagger does not keep moving buttons
        // and advancing goCurIndex.
        CancelInvoke("showSingleView");
    }

    /// <summary>
    /// Hides only the corner panels; the menu buttons stay where they are.
    /// </summary>
    public void hideView_withoutAnimation()
    {
        panelRightTop.SetActive(false);

        panelLeftTop.SetActive(false);
    }

    void showSingleView()
    {
        // Must be called exactly go_btnMenu.Count times after goCurIndex was reset, or the index
        // runs past the lists.
        GameObject go = go_btnMenu[goCurIndex];
        TweenPosition.Begin(go, showTime, startPos[goCurIndex]);

        goCurIndex++;

    }

    void hideSingleView()
    {
        // Shares goCurIndex with showSingleView, so only one batch of either kind should be
        // pending at a time.
        GameObject go = go_btnMenu[goCurIndex];
        TweenPosition.Begin(go, showTime, endPos[goCurIndex]);

        goCurIndex++;
    }

    /// <summary>
    /// 隐藏左侧视图菜单
    /// </summary>
    public void hideCurView()
    {
        panelRightTop.SetActive(false);

        panelLeftTop.SetActive(false);

        // Unlike showView, positions are not reset first; each button tweens from where it is to
        // its shifted point.
        goCurIndex = 0;
        for (int i = 0; i < go_btnMenu.Count; i++)
        {
            Invoke("hideSingleView", showDelay * i);
        }
    }

    public void showBtnBack()
    {
        go_btnBack.SetActive(true);
    }

    public void hideBtnBack()
    {
        go_btnBack.SetActive(false);
    }


    IEnumerator showEndLessAnimation()
    {
        GameObject.Find("Bodhi").GetComponent<DressingRoomAction>().BackNormalState();

        StartCoroutine(BodhiMainPos(0.0f));
        GameObject.Find("Bodhi").GetComponent<BodhiEnterPortal>().play();

        mc.execGameStarMenuUIhideCurView();

        // mc.loadEndLess runs five seconds after the click; the menu is hidden during that wait.
        yield return new WaitForSeconds(5.0f);

        mc.loadEndLess();
    }

    private void click_EndLess()
    {
        // Escape is unbound before the double-click check, so a repeated click also leaves Escape
        // unbound.
        EscapeKeyInfo.SetEKeyActivity(null);
        if (hasClickBtn)
            return;

        hasClickBtn = true;

        resetMenu();

        // Disables TouchView on the character and resets its pose before the portal animation
        // starts.
        BodhiEndlessAction();

        StartCoroutine(showEndLessAnimation());
    }

    private void click_Career()
    {
        EscapeKeyInfo.SetEKeyActivity(null);
        if (hasClickBtn)
            return;

        hasClickBtn = true;

        resetMenu();

        mc.showCareer();

        GameObject.Find("Bodhi").GetComponent<DressingRoomAction>().BackNormalState();
        StartCoroutine(BodhiMainPos(0.0f));
    }

    private void click_Shop()
    {
        EscapeKeyInfo.SetEKeyActivity(null);
        if (hasClickBtn)
            return;

        hasClickBtn = true;

        resetMenu();

        mc.showShop();

        // The shop pose is applied 1.7 seconds after mc.showShop.
        StartCoroutine(BodhiShopPos(1.7f));
    }

    private void click_Back()
    {
        // Escape is bound to the quit prompt again after 3 seconds, and the character returns to
        // the menu pose after 0.5 seconds.
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(3.0f, new EscapeKeyInfo.EKeyActivityPtr(ShowQuitGameDialog)));
        mc.backEvent();

        StartCoroutine(BodhiMainPos(0.5f));
    }

    private void BtnWeiBoLogin()
    {
        UIAndDateBinding.ShareSDK_Login_Weibo();
    }

    private void BtnFacebookLogin()
    {
        UIAndDateBinding.ShareSDK_Login_Facebook();
    }

    private void Btn_Logout()
    {
        Social_Logout();
    }

    private void BtnLogin()
    {
        // Both login buttons go through loginEvent(bool); isLoginShow decides whether the panel
        // slides.
        loginEvent(true);
    }

    private void BtnImageHead()
    {
        loginEvent(false);
    }

    void OnNewhandBtn()
    {
        GlobelMember.LoadScene = "NewPlayerManual";
        Application.LoadLevel("GameLoadingScene");
    }

    void OnProducterBtn()
    {
        AlnotixTools.loadPrefab("alnotix/aboutme/Panel AboutMe", this.transform.parent.gameObject, new Vector3(0, 0, -100));
    }

    void OnSetBtn()
    {
        GlobalManager.instance.dialogController.showHomeSetting(this.transform.parent.gameObject);
    }

    void setBtnClose()
    {
        Social_Logout();
    }

    /// <summary>
    /// After waitTime, clears the character's velocity through TouchView and sets a fixed world
    /// position and yaw; BodhiShopPos does the same with the shop pose.
    /// </summary>
    private IEnumerator BodhiMainPos(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject bodhi = GameObject.Find("Bodhi");
        bodhi.GetComponent<TouchView>().BodhiResetVelocity();
        Vector3 pos = new Vector3(6.19136f, 3.0f, -9.289296f);
        bodhi.transform.position = pos;
        bodhi.transform.eulerAngles = new Vector3(0f, 293.2864f, 0f);
    }

    private IEnumerator BodhiShopPos(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject bodhi = GameObject.Find("Bodhi");
        bodhi.GetComponent<TouchView>().BodhiResetVelocity();
        Vector3 pos = new Vector3(-2.802044f, 3.08f, -33.07238f);
        bodhi.transform.position = pos;
        bodhi.transform.eulerAngles = new Vector3(0f, 307.5381f, 0f);
    }

    private void BodhiEndlessAction()
    {
        GameObject bodhi = GameObject.Find("Bodhi");
        bodhi.GetComponent<TouchView>().enabled = false;
        StartCoroutine(BodhiMainPos(0.0f));
    }

    public void ShowQuitGameDialog()
    {
        // Escape is bound to close the dialog before it opens. The swap must follow
        // showTwoButtonDialog because it finds the dialog clone by name.
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(CloseQuitGameDialogByEK)));
        GlobalManager.instance.dialogController.showTwoButtonDialog(GlobalManager.instance.languageController.GetLanguageByID(157), this.transform.parent.gameObject, new Vector3(0, 0, 0), QuitGame, CloseQuitGameDialog);
        SwapYesAndNoQuitGameButton();
        HideViewOfMainMenuElements();
    }

    public void CloseQuitGameDialog()
    {
        // Unlike CloseQuitGameDialogByEK, this does not destroy the dialog object.
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(ShowQuitGameDialog)));
        ShowViewOfMainMenuElements();
    }

    public void CloseQuitGameDialogByEK()
    {
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(ShowQuitGameDialog)));
        // Requires the dialog clone to be a direct child of this object's parent under its
        // instantiated name.
        NGUITools.Destroy(this.transform.parent.FindChild("Prefab_Dialog_TwoButton(Clone)").gameObject);
        ShowViewOfMainMenuElements();
    }

    private void QuitGame()
    {
        Application.Quit();
    }

    public void EKA_SetShowQuitGameDialog()
    {
        // Public wrappers that bind Escape to one action through the same zero-delay coroutine.
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(ShowQuitGameDialog)));
    }

    public void EKA_SetCloseQuitGameDialog()
    {
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(CloseQuitGameDialog)));
    }

    public void EKA_click_Back()
    {
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, new EscapeKeyInfo.EKeyActivityPtr(click_Back)));
    }

    private void SwapYesAndNoQuitGameButton()
    {
        // Both buttons are found by a fixed child path under the dialog clone; every level name
        // must match.
        Transform noBtn = this.transform.parent.FindChild("Prefab_Dialog_TwoButton(Clone)").FindChild("Anchor center").FindChild("offset").FindChild("noBtn").transform;
        Transform yesBtn = this.transform.parent.FindChild("Prefab_Dialog_TwoButton(Clone)").FindChild("Anchor center").FindChild("offset").FindChild("yesBtn").transform;
        Vector3 pos = noBtn.transform.localPosition;
        noBtn.localPosition = yesBtn.localPosition;
        yesBtn.localPosition = pos;
    }

    private void HideViewOfMainMenuElements()
    {
        // The anchor names contain double spaces and must match the hierarchy exactly;
        // ShowViewOfMainMenuElements uses the same four names.
        this.transform.FindChild("Anchor  left  bm").gameObject.SetActive(false);
        this.transform.FindChild("Anchor  left  top").gameObject.SetActive(false);
        this.transform.FindChild("Anchor  right bm").gameObject.SetActive(false);
        this.transform.FindChild("Prefab_StartMenu_RightTop").gameObject.SetActive(false);
    }

    private void ShowViewOfMainMenuElements()
    {
        this.transform.FindChild("Anchor  left  bm").gameObject.SetActive(true);
        this.transform.FindChild("Anchor  left  top").gameObject.SetActive(true);
        this.transform.FindChild("Anchor  right bm").gameObject.SetActive(true);
        this.transform.FindChild("Prefab_StartMenu_RightTop").gameObject.SetActive(true);
    }
}
