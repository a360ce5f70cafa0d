/*
 * Plays pickup sounds for the human player. Start adds two AudioSources, loads a ladder of coin
 * clips plus big-coin and diamond clips, and subscribes to the global volume event.
 * PlayCoinTouchAudio alternates between the two sources and climbs the clip list while pickups
 * come quickly. It also spawns a star effect at the player each time it plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinAudioController : MonoBehaviour 
{
	private int maxCoinSound = 25;
	float lastCoinTime = 0.0f;

	//较少内存分配
	private List<AudioClip> coinAudios = new List<AudioClip>();

	private int coinAudioIndex = 0;

	//使用两个音源才有较好的银币碰撞效果
	private bool isCoinAudioA = false;
 	AudioClip bigCoinAudio;
	AudioClip diamondAudio;

   	AudioSource coinAudioA;
   	AudioSource coinAudioB;
	float audioLength = 0.17f;

	// Use this for initialization
	void Start () 
	{
		//这的原因是第一次进入场景会加载。
		if ( GetComponent<NewFingerControl>().isAI )
		{
			Destroy(this);
		}
		NotificationCenter.DefaultCenter.AddObserver(this , "PlayCoinTouchAudio");
		coinAudioA =  gameObject.AddComponent<AudioSource>();
		coinAudioA.playOnAwake = false;

		coinAudioB =  gameObject.AddComponent<AudioSource>();
		coinAudioB.playOnAwake = false;

		LoadCoinAudios();

		bigCoinAudio = Resources.Load("Audio/SoundEffect/bigcoin") as AudioClip;
		
		diamondAudio = Resources.Load("Audio/SoundEffect/diamond") as AudioClip;
		GlobalManager.instance.globalEventController.VolumeChangedEvent += new GlobalEventController.VolumeChanged(volumeChangeFun);
	}

	void OnDestroy()
	{
		// Delegate removal matches by target and method, so this new delegate instance detaches
		// the handler added in Start.
		GlobalManager.instance.globalEventController.VolumeChangedEvent -= new GlobalEventController.VolumeChanged(volumeChangeFun);
	}

	void volumeChangeFun(float musicVol, float soundVol)
	{
		coinAudioA.volume = soundVol;
		coinAudioB.volume = soundVol;
	}

	void LoadCoinAudios()
	{
		// Loads coin7 through coin25, giving 19 clips at indexes 0 to 18.
		for (int i = 7; i <= maxCoinSound ; i++)
		{
			coinAudios.Add(Resources.Load("Audio/SoundEffect/TestCoinAudio6/coin" + i) as AudioClip);
		}
	}

 	public void PlayBigCoinTouchAudio () 
	{			
		coinAudioA.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
		coinAudioA.clip = bigCoinAudio;
 		coinAudioA.Play(); 
	}

	public void PlayDiamondTouchAudio () 
	{			
		coinAudioA.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
		coinAudioA.clip = diamondAudio;
 		coinAudioA.Play(); 
	}

	public void PlayCoinTouchAudio ()
	{			
		// A pickup less than 0.17 s after the last played one is dropped entirely, star effect
		// included.
		if(Time.time - lastCoinTime < audioLength )
			return;

		// A gap over half a second restarts the ladder at the first clip.
		if(Time.time - lastCoinTime > 0.5f )
			coinAudioIndex = 0;
		// Clamps to index 18 (25 - 7), the last clip, so long chains repeat the highest sound. For
		// example, gaps of 0.2 s play 0, 1, 2 and so on, while a 0.6 s gap restarts at 0.
		if(coinAudioIndex >= (maxCoinSound-7))
			coinAudioIndex = (maxCoinSound-7);
		
		lastCoinTime = Time.time;

		if (isCoinAudioA)
		{
			coinAudioA.clip = coinAudios[coinAudioIndex];
			coinAudioA.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
	 	 	coinAudioA.Play(); 		
			isCoinAudioA = false;
 		}
		else
		{
			coinAudioB.clip = coinAudios[coinAudioIndex];
			coinAudioB.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
 	 		coinAudioB.Play(); 		
			isCoinAudioA = true;
		}  	

		//吃银币触发粒子特效
		Instantiate(Resources.Load("Effect/2/Star"), transform.position , Quaternion.identity);

		coinAudioIndex++;
	}
}
