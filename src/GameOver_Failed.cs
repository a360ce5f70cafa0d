/*
 * Runs the career failure screen: it sets a language-specific title sprite, plays the failure
 * sound, steps a short crying animation and maps the Escape key to returning to the menu.
 */
using UnityEngine;


public class GameOver_Failed : MonoBehaviour
{
    public UISprite _titleSp;

    public UITexture _bodhiLose;

    private Texture bodhiLose_A;
    private Texture bodhiLose_B;

    private int cryIndex;
    void Awake()
    {
        if (GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName == GlobalConfig.ENGLISH)//英文      
        {
            _titleSp.spriteName = "13_e"; //title
        }
        else
        {
            _titleSp.spriteName = "13_s"; //title
        }
        // Resizes the title to the chosen sprite's inner pixel size, so each language's sprite
        // keeps its own dimensions.
        _titleSp.transform.localScale = new Vector3(_titleSp.GetAtlasSprite().inner.width, _titleSp.GetAtlasSprite().inner.height, 0);
    }
    void Start()
    {
        PlayFaildSound();
   

        //bodhicry
      
        InvokeRepeating("PlayFaildAnima", 0.16f, 0.16f);

        StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0f, this.btnClick_Menu));
    }


    void Update()
    {

    }

    /// <summary>
    /// Called every 0.16 s from Start. cryIndex 0 to 8 shows frames bodhi_lose_0000 to
    /// bodhi_lose_0008. On reaching 9 it stops repeating and settles on frame 0000. The fixed "000"
    /// prefix fits single-digit indexes.
    /// </summary>
    private void PlayFaildAnima()
    {

        if (cryIndex > 8)
        {
            CancelInvoke("PlayFaildAnima");
            _bodhiLose.mainTexture = Resources.Load("2dUI/Texture/GameOver_Failed_cry/bodhi_lose_0000") as Texture;
            return;
        }
        _bodhiLose.mainTexture = Resources.Load("2dUI/Texture/GameOver_Failed_cry/bodhi_lose_000" + cryIndex) as Texture;

        cryIndex++;


    }




    void btnClick_Restart()
    {

        NotificationCenter.DefaultCenter.PostNotification(this, "GameResume");

        GameObject.Find("MainGameControl").GetComponent<MainGameControl>().RetryGame();

    }

    void btnClick_Menu()
    {

        GlobelMember.IsWin = true; //成功
        GlobelMember.LoadScene = "MainMenu";
        Application.LoadLevel("GameLoadingScene");

    }



    /// <summary>
    /// Stops the main camera's audio, then adds a new AudioSource to this object to play the
    /// failure clip at the player's saved volume.
    /// </summary>
    private void PlayFaildSound()
    {
        Camera.main.audio.Stop();
        AudioSource audio = gameObject.AddComponent<AudioSource>();

        audio.clip = Resources.Load("Audio/SoundEffect/Failed") as AudioClip;

        audio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();

        audio.Play();
    }
};
