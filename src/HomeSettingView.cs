/*
 * Runs the home-screen settings panel, like the in-game one but without a callback or language
 * event. It shows the language toggle and volumes, stretches the backdrop to the screen and
 * applies slider changes at once. closeFun, passed to EscapeKeyInfo.DelaySetKeyActivity in Start,
 * saves changed volumes, gives the escape key back to the start menu and then destroys the panel.
 */
using UnityEngine;
/// <summary>
/// 首页的设置界面
/// </summary>
public class HomeSettingView : MonoBehaviour
{
    public GameObject languageBtn;
    public UISlider musicSlider;
    public UISlider soundSlider;
    public GameObject backBg;


    private Vector3[] leftAndRightPos = new Vector3[] { new Vector3(-30, 0, 0), new Vector3(30, 0, 0) };

    void Start()
    {
        refreshView();

        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0.0f, closeFun));
    }

 
    void Update()
    {
 
    }

    private void closeFun()
    {
        if (GlobalManager.instance.playerInfoController.GetMusicVol() != _mVol)
        {
            GlobalManager.instance.playerInfoController.SetMusicVol(_mVol);
        }
        if (GlobalManager.instance.playerInfoController.GetSoundVol() != _sVol)
        {
            GlobalManager.instance.playerInfoController.SetSoundVol(_sVol);
        }
        EKASetInOtherScripts();

        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// 语言变化
    /// </summary>
    private void changeLanguage()
    {
        string language = GlobalManager.instance.languageController.Name;
        // ENGLISH switches to SCN, and any other current name switches to ENGLISH.
        GlobalManager.instance.languageController.Name = (language == GlobalConfig.ENGLISH ? GlobalConfig.SCN : GlobalConfig.ENGLISH);     //判断当前语言 加以切换
        //滑动按钮动画
        if (GlobalManager.instance.languageController.Name == GlobalConfig.SCN)
        {
            languageBtn.transform.localPosition = leftAndRightPos[0];
        }
        else
        {
            languageBtn.transform.localPosition = leftAndRightPos[1];
        }
    }

    /// <summary>
    /// 刷新界面上的值
    /// </summary>
    private void refreshView()
    {

        //判断当前语言
        if (GlobalManager.instance.languageController.Name == GlobalConfig.SCN)
        {
            languageBtn.transform.localPosition = leftAndRightPos[0];
        }
        else
        {
            languageBtn.transform.localPosition = leftAndRightPos[1];
        }


        //music value
        musicSlider.sliderValue = GlobalManager.instance.playerInfoController.GetMusicVol();

        //sotund value
        soundSlider.sliderValue = GlobalManager.instance.playerInfoController.GetSoundVol();

        // Stretches the backdrop to the screen size each time the view is filled.
        backBg.transform.localScale = GlobalConfig.SCREEN_VECTOR3;

    }

    /// <summary>
    /// Hold the slider values until closeFun saves them; both start at 0.5.
    /// </summary>
    private float _mVol = 0.5f;
    private float _sVol = 0.5f;
    private void OnSliderChange_sound(float val)
    {
        GlobelSetting.SoundSetting("sound", val);
        _sVol = val;
    }

    /// <summary>
    /// The music volume is applied at once under the 'background' key, but it is saved only when
    /// the panel closes.
    /// </summary>
    private void OnSliderChange_music(float val)
    {
        GlobelSetting.SoundSetting("background", val);
        _mVol = val;
    }

    private void EKASetInOtherScripts()
    {
        // Finds the start menu by this exact object name, double space included, and asks
        // GameStarMenuUI to set up its quit dialog on the escape key. If either is missing, the
        // key action is cleared with null and an error is logged.
        GameObject objComp = GameObject.Find("Panel  Start Menu new");
        if (objComp != null)
        {
            GameStarMenuUI gsmu = objComp.GetComponent<GameStarMenuUI>();
            if (gsmu != null)
            {
                gsmu.EKA_SetShowQuitGameDialog();
            }
            else
            {
                EscapeKeyInfo.SetEKeyActivity(null);
                Debug.LogError("gsmu is null");
            }
        }
        else
        {
            EscapeKeyInfo.SetEKeyActivity(null);
            Debug.LogError("PSMN is null");
        }
    }


}
