/*
 * Plays the ostrich sound once when the object starts, at the global sound-effect volume, through
 * an AudioSource added at runtime.
 */
using UnityEngine;

public class OstrichSound : MonoBehaviour {
	
	void Start () {
			//播放各类场景音效
        AudioSource audio = gameObject.AddComponent<AudioSource>();
        audio.clip = Resources.Load("Audio/SoundEffect/ostrich") as AudioClip;
        audio.volume = GlobelSetting.seVolume;
        audio.playOnAwake = false;
        audio.Play();
	}
}
