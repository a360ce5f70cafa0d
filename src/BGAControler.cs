/*
 * Plays looping background music for the current scene through an AudioSource on this object. The
 * clip comes from Audio/BGA and is chosen by scene name or by the first letter of the loaded level
 * id. Start registers for the GamePause, GameResume and PlayMainMenuMusic notifications, which
 * match the method names below. Pause and resume mute or restore all audio through the global
 * listener volume. Music volume follows the global volume-changed event, and OnDestroy
 * unsubscribes from it.
 */
using UnityEngine;
using System;
public class BGAControler : MonoBehaviour {
	string bgam_name = string.Empty;//mp3的名稱
	AudioSource bga;
	AudioClip lastMusic;//在主選單播放的最後一首為main game的時候使用
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this,"GamePause");
		NotificationCenter.DefaultCenter.AddObserver(this,"GameResume");
		NotificationCenter.DefaultCenter.AddObserver(this,"PlayMainMenuMusic");
		// Resets the global listener volume to 1, so a pause that muted it earlier does not carry
		// into this scene.
		GameResume();
		// Reuses an existing AudioSource if the object has one; otherwise adds a new one.
		if(this.gameObject.GetComponent<AudioSource>() == null){
			bga = this.gameObject.AddComponent<AudioSource>();
		}
		else{
			bga = this.audio;
		}
		
		bga.loop = true;
		
		//預設音量
		bga.volume = GlobelSetting.bgaVolume;
		
		//新的播放方式(主選單有自己的音樂)
		NewMusicPlayFunction();
	}

	void OldMusicPlayFunction(){
		//判斷是否為主遊戲
		if(Application.loadedLevelName == "MainMenu")
		{
			//choose the MainMenu music
			bgam_name = "MainMenu";
		}
		else if(Application.loadedLevelName == "MainGame3D" || Application.loadedLevelName=="NewPlayerManual")
		{
			// Only the first character of the level id picks the track. Other letters get one of
			// seven random tracks, because Random.Range with ints excludes the upper bound 8.
			switch(GlobelMember.LoadedLevel.Substring(0,1))
			{
				case "u":
					bgam_name = "Universe";
					break;
				case "c":
					bgam_name = "Cave";
					break;
				default:
					int rand = UnityEngine.Random.Range(1,8);
					bgam_name = "bga_rand"+rand;
					break;
			}
		}
		
		AudioClip ac = (AudioClip)Resources.Load("Audio/BGA/"+bgam_name);
		bga.clip = ac;
		bga.volume = GlobalManager.instance.playerInfoController.GetMusicVol();
		bga.Play();
		
		//當音量改變時，重新改變音效的大小
		GlobalManager.instance.globalEventController.VolumeChangedEvent += volumeChangeFun;
	}
	
	/// <summary>
	/// Unlike OldMusicPlayFunction, every scene other than MainMenu uses the level letter, and an
	/// unknown letter falls back to Pyramid rather than a random track.
	/// </summary>
	void NewMusicPlayFunction(){
		
		//判斷是否為主選單
		if(Application.loadedLevelName == "MainMenu"){
			//choose the MainMenu music
			bgam_name = "MainMenu";
		}else{
			//判斷是否為主遊戲
			switch(GlobelMember.LoadedLevel.Substring(0,1))
			{
			case "u":
				bgam_name = "Universe";
				break;
			case "c":
				bgam_name = "Cave";
				break;
			case "y":
				bgam_name = "Pyramid";
				break;
			case "p":
				bgam_name = "Paris";
				break;
			case "e":
				bgam_name = "Easter";
				break;
			default:
				bgam_name = "Pyramid";
				break;
				}
		}
		
		AudioClip ac = (AudioClip)Resources.Load("Audio/BGA/"+bgam_name);
		bga.clip = ac;
		// Kept so PlayMainMenuMusic can put this clip back on the source and restart it.
		lastMusic = ac;
		// Overrides the default volume set in Start with the player's stored music volume.
		bga.volume = GlobalManager.instance.playerInfoController.GetMusicVol();
		bga.Play();
		
		//當音量改變時，重新改變音效的大小
		GlobalManager.instance.globalEventController.VolumeChangedEvent += volumeChangeFun;
	}

	//回到主選單播放主選單的音樂
	void PlayMainMenuMusic(){
		bga.clip = lastMusic;
		bga.Play();
	}
	
	//當選項中改變音量的時候，改變目前音量
	void volumeChangeFun(float musicVol, float soundVol){
		bga.volume = musicVol;
	}
	
	public void GamePause(){
		// Silences every audio source at once by setting the global listener volume; GameResume
		// sets it back to full.
		AudioListener.volume = 0;
	}
	public void GameResume(){
		AudioListener.volume = 1;
	}
	
	/// <summary>
	/// Removes the handler added when the music started, so the global event stops calling into
	/// this destroyed component.
	/// </summary>
	void OnDestroy(){
		//主遊戲從主選單回到主選單之後，要把BGA 的Event 解掉!
		GlobalManager.instance.globalEventController.VolumeChangedEvent -= volumeChangeFun;
	}
	
}
