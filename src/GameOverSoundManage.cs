/*
 * Plays a star sound at the player's saved volume. Index 0, 1 or 2 picks star1, star2 or star3,
 * and any other index falls back to star1.
 */
using UnityEngine;

public class GameOverSoundManage : MonoBehaviour {
	public AudioClip star1;
	public AudioClip star2;
	public AudioClip star3;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void playStarSound(int index){
		
		AudioClip clip;
		if(index == 0)
		{
			clip = star1;
		}else if(index == 1)
		{
			clip = star2;
		}else if(index == 2)
		{
			clip = star3;
		}else
		{
			clip = star1;
		}
		audio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
		this.GetComponent<AudioSource>().clip = clip;
		this.GetComponent<AudioSource>().Play();
	}
}
