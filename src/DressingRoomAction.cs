/*
 * Drives the dressing-room character's animations and a dance that has its own voice track. Start
 * fills the action list, adds an AudioSource to the main camera and loads a Chinese and an English
 * clip. BodhiDanceAction toggles signal between 0 (idle, menu music) and 1 (dancing, clip
 * playing); BackNormalState, called from Update when the dance ends and on a language change,
 * returns it to 0. BodhiRoomAction steps through the action list, but only while idle is the
 * playing clip. The event handlers added in Start are removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 换装中bodhi的动作类
/// </summary>
public class DressingRoomAction : MonoBehaviour {
    private string[] actionList = null;//动作数组
    private int actionIndex;
    private GameObject cam;
    private AudioSource ae;//声音源
    /// <summary>
    /// Only 0 (idle) and 1 (dancing) are ever assigned.
    /// </summary>
    private int signal;//控制舞蹈的性质
    //中文
    private AudioClip ac_cn;
    //英文
    private AudioClip ac_en;
	void Start () {
        //初始化动作
        actionList = new string[] { "idle", "around", "caper", "hopping", "WaveDance", "rock", "salute", "hophip", "scratch0906" };
        //播放bodhi待机动作
        animation.Play("idle");
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        // The dance clip plays on this added source, while cam.audio is stopped for the dance and
        // has its volume restored afterwards.
        ae = cam.AddComponent<AudioSource>();
        ac_cn = Resources.Load("Audio/BGA/bodhi_dance") as AudioClip;
        ac_en = Resources.Load("Audio/BGA/bodhi_dance_en") as AudioClip;

        GlobalManager.instance.globalEventController.LanguageChangeEvent += languageChange;
        GlobalManager.instance.globalEventController.VolumeChangedEvent += volumeChangeFun;
	}

    private void languageChange()
    {
        BackNormalState();
    }

    private void volumeChangeFun(float musicVol, float soundVol)
    {
        // From this event the dance source follows the music volume, while BodhiDanceAction sets
        // it from the sound volume when a dance starts.
        ae.volume = musicVol;
    }

    void OnDestroy()
    {
        GlobalManager.instance.globalEventController.LanguageChangeEvent -= languageChange;
        GlobalManager.instance.globalEventController.VolumeChangedEvent -= volumeChangeFun;
    }
	
	void Update () {
        // L and K both toggle the dance, so each press starts or stops it.
        if (Input.GetKeyDown(KeyCode.L))
        {
            BodhiDanceAction();
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            BodhiDanceAction();
        }

        //如果bodhi正在跳舞并且未在播放动画，bodhi回到正常状态，待机动画
        if (signal == 1 && !animation.IsPlaying("dance"))
        {
            // Once the dance animation has ended, this restores idle and menu music.
            BackNormalState();
        }

        // Any clip that finishes, such as a room action, falls back to idle here.
        if (!animation.isPlaying)
        {
            animation.CrossFade("idle");
        }

        //测试用
        if (Input.GetKeyDown(KeyCode.Space))
        {
            BodhiRoomAction();
        }


	}

    public void BackNormalState()
    {
        // Acts only while dancing, so calling it while idle changes nothing.
        if (signal == 1)
        {
            signal = 0;
            animation.CrossFade("idle");
            ae.Stop();
            //播放背景音乐
            cam.audio.volume = GlobalManager.instance.playerInfoController.GetMusicVol();
            NotificationCenter.DefaultCenter.PostNotification(this, "PlayMainMenuMusic");
        }
    }

    //处理bodhi跳舞的方法
    public void BodhiDanceAction()
    {
        //signal是0的话bodhi开始跳舞
        if (signal == 0)
        {
            signal = 1;
            // Background music is stopped before the dance clip starts, so the two never overlap.
            cam.audio.Stop();//音乐结束
            // Any language name other than ENGLISH gets the Chinese clip.
            if (GlobalManager.instance.languageController.Name == GlobalConfig.ENGLISH)
            {
                ae.clip = ac_en;
            }
            else
            {
                ae.clip = ac_cn;
            }
            ae.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
            ae.Play();
            //播放跳舞动画
            animation.CrossFade("dance");
        }
        else //如果signal不为0的话说明现在是播放音乐状态
        {
            signal = 0;
            animation.CrossFade("idle");
            ae.Stop();//音乐结束
            //播放背景音乐
            cam.audio.volume = GlobalManager.instance.playerInfoController.GetMusicVol();
            NotificationCenter.DefaultCenter.PostNotification(this, "PlayMainMenuMusic");
        }
    }

//bodhi在换装界面的动作播放
    public void BodhiRoomAction()
    {
        //检测当前播放的动作是否为待机动作，即自动播放待机动作时才触发其他动作
        if (GetCurrentPlayingAnimationClip() == "idle")
        {
            // Pre-increment, then wrap: with nine entries the index runs 1 to 8 and then back to
            // 1, so index 0 ("idle") is never picked by the cycle.
            if (++actionIndex >= actionList.Length)
            {
                actionIndex = 1;
            }
            animation.CrossFade(actionList[actionIndex]);
        }
    }

    public string GetCurrentPlayingAnimationClip()
    {
        // Returns the first state that reports playing, in the component's enumeration order, or
        // an empty string when nothing plays.
        foreach (AnimationState animationState in animation)
        {
            if (animation.IsPlaying(animationState.name))
                return animationState.name;
        }
        return string.Empty;
    }
}
