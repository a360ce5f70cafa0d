/*
 * Runs the in-game settings panel. It shows the current language and volumes and applies slider
 * changes at once through GlobelSetting. On close it saves the volumes, destroys itself, runs the
 * callback given through addCallback and hands the escape key back to the pause panel. Start fills
 * the view, subscribes to LanguageChangeEvent (which OnDestroy removes) and passes closeFun to
 * EscapeKeyInfo.DelaySetKeyActivity with no delay.
 */
using UnityEngine;

public class GameSettingView : MonoBehaviour
{

    public GameObject languageBtn;    
    public UISlider musicSlider;
    public UISlider soundSlider;

    public UILabel okLabel;

    private CallBack _okCallback;

    /// <summary>
    /// Local positions of the language toggle: index 0 when the language is SCN, index 1 otherwise.
    /// </summary>
    private Vector3[] leftAndRightPos = new Vector3[] { new Vector3(-30, 0, 0), new Vector3(30, 0, 0) };

    void Start()
    {
        refreshView();
        GlobalManager.instance.globalEventController.LanguageChangeEvent += new GlobalEventController.LanguageChanged(globalEventController_LanguageChangeEvent);
        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0.0f, closeFun));

    }
    /// <summary>
    /// 语言变化的时候刷新界面
    /// </summary>
    private void globalEventController_LanguageChangeEvent()
    {
        okLabel.text = GlobalManager.instance.languageController.GetLanguageByID(76);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        GlobalManager.instance.globalEventController.LanguageChangeEvent -= new GlobalEventController.LanguageChanged(globalEventController_LanguageChangeEvent);
    }


    public void addCallback(CallBack callback)
    {
        _okCallback = callback;
    }

    /// <summary>
    /// 确定音量的设置
    /// </summary>
    private void closeFun()
    {
        if (gameObject != null)
        {
            // Each volume is written only when it differs from the stored one.
            if (GlobalManager.instance.playerInfoController.GetMusicVol() != _mVol)
            {
                GlobalManager.instance.playerInfoController.SetMusicVol(_mVol);
            }
            if (GlobalManager.instance.playerInfoController.GetSoundVol() != _sVol)
            {
                GlobalManager.instance.playerInfoController.SetSoundVol(_sVol);
            }

            NGUITools.Destroy(gameObject);
        }

        if (_okCallback != null)
        {
            // The callback runs after the volumes are saved, so it can read the new values.
            _okCallback();
        }

        EKASetInOtherScripts();
    }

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

        // Reuses the language handler to set the ok label from text ID 76.
        globalEventController_LanguageChangeEvent();
    }

    /// <summary>
    /// Last values reported by the slider handlers, which closeFun saves. Both stay at 0.5 until a
    /// handler runs.
    /// </summary>
    private float _mVol = 0.5f;
    private float _sVol = 0.5f;
    private void OnSliderChange_sound(float val)
    {
        // The new volume is applied at once under the 'sound' key but is only kept in _sVol until
        // closeFun saves it.
        GlobelSetting.SoundSetting("sound", val);
        _sVol = val;
    }

    private void OnSliderChange_music(float val)
    {
        GlobelSetting.SoundSetting("background", val);
        _mVol = val;
    }

    private void EKASetInOtherScripts()
    {
        // Finds the pause panel by its object name. If the panel or its GamePauseControl is
        // missing, the escape key action is cleared with null and an error is logged.
        GameObject obj = GameObject.Find("Prefab_GamePause");
        if (obj != null)
        {
            GamePauseControl gpc = obj.GetComponent<GamePauseControl>();
            if (gpc != null)
            {
                gpc.EKA_btnPause();
            }
            else
            {
                Debug.LogError("gpc is null");
                EscapeKeyInfo.SetEKeyActivity(null);
            }
        }
        else
        {
            Debug.LogError("GPC is null");
            EscapeKeyInfo.SetEKeyActivity(null);
        }
    }

  

}
