/*
 * Tracks distance run and coins for a HUD. After StartGame, each frame sets nowP from the player's
 * x travel since Start, and OnGUI draws it with coinCount. LostGameLoop stops tracking and stores
 * nowP in PlayerPrefs under the user name plus "score". UploadScore posts nowP and the name to
 * upDateScoreUrl.
 */
using UnityEngine;
using System.Collections;

public class LastTime : MonoBehaviour {
	int startP;
	bool canPlay;
	public GUIStyle mystyle;
	public int nowP;
	public int coinCount;
	public string upDateScoreUrl;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, "StartGame");
		NotificationCenter.DefaultCenter.AddObserver(this, "LostGameLoop");
		coinCount = 0;
	   startP = (int)GameObject.FindGameObjectWithTag("Player").transform.position.x;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (canPlay)
		{
				// Example: start x 12.7 is stored as 12, and at x 57.9, (int)(45.9) = 45, and
				// integer division by 10 gives 4.
				nowP = (int)(GameObject.FindGameObjectWithTag("Player").transform.position.x - startP) / 10;
		}
	}
	string FormatSeconds(float elapsed) {
        // Works in hundredths: 75.437 s gives 7543, so 1 minute, 15 seconds and 43 hundredths,
        // shown as 01:15.43.
        int l_h = (int)(elapsed * 100.0f);
        int minutes = l_h /6000;
        int l_secs = l_h % 6000 / 100;
        int l_hun = l_h % 100;
        return System.String.Format("{0:00}:{1:00}.{2:00}", minutes, l_secs, l_hun);
    }
	void OnGUI() {
		mystyle.fontSize = 50;
		mystyle.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width /2,30,400,900),"disntant:"+nowP.ToString(),mystyle);
		GUI.Label(new Rect(Screen.width /2,60,400,700),"CoinCount:"+coinCount,mystyle);
	}
	
	void StartGame()
	{
		canPlay = true;
	}
	void LostGameLoop()
	{
		canPlay = false;
		string username = PlayerPrefs.GetString("newUserName");
		PlayerPrefs.SetInt(username + "score",nowP);
	}
	
	public void UploadScore()
	{
		StartCoroutine(Upload());
	}
	IEnumerator Upload()
	{
        WWWForm updateScore = new WWWForm();
        string userName = PlayerPrefs.GetString("newUserName");
		updateScore.AddField("score",nowP);
		updateScore.AddField("name",userName);
		WWW www = new WWW(upDateScoreUrl,updateScore);

		yield return www;
		

	}
	
	
	public void CoinAdd()
	{
		coinCount ++;
	}
}
