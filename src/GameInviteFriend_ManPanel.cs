/*
 * Holds one friend row in the invite list. GameInviteFriend fills the fields before calling
 * initView, which shortens the name and picks a sex icon. Start then downloads the avatar, and
 * OnDestroy frees the texture it created. click_panel toggles isSelect, which is read when invites
 * are sent.
 */
using UnityEngine;
using System.Collections;

public class GameInviteFriend_ManPanel : MonoBehaviour {
	public UILabel 		lb_Name;
	public UISprite 	sp_bg;
	public UISprite 	sp_sex;
	
	public UITexture		te_headimage;
	public UISprite 	sp_check;
	
	public string	ManID;
	public string	ManName;
	public string	ManSex;
	public string	ManImageUrl;
	public bool isSelect = false;
	private Texture2D _tempTexture;
	// Use this for initialization
	void Start () {
		// The row is created and filled within one frame, so ManImageUrl is already set when Start
		// runs.
		StartCoroutine(loadImage(ManImageUrl));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void initView(){
		string showName = ManName;
		if(ManName.Length > 6)
		{
			// Names longer than six characters become six characters plus a dot, so "Bernard"
			// shows as "Bernar.".
			showName = ManName.Substring(0,6)+".";
		}
		lb_Name.text = showName;
		// Weibo's "m" and Facebook's "male" pick the first icon; every other value picks the
		// second.
		if(ManSex == "m" || ManSex == "male")
		{
			sp_sex.spriteName = "14";
		}else{
			sp_sex.spriteName = "13";
		}
	}
	
	IEnumerator loadImage(string url){
		WWW _www = new WWW(url); 
		yield return _www;
 
		if (!string.IsNullOrEmpty(_www.error))
		{
			// error
		}
		else
		{
			// success
			_tempTexture = new Texture2D(128,128);
			// LoadImageIntoTexture resizes the texture to the downloaded image, so 128×128 is only
			// its starting size.
			_www.LoadImageIntoTexture(_tempTexture);
			te_headimage.material.mainTexture = _tempTexture;
		}
	}
	
	void OnDestroy () {
		if (_tempTexture != null)
			Destroy(_tempTexture);
	}
	
	private void click_panel(){
		isSelect = !isSelect;
		if(isSelect == true)
		{
			sp_bg.spriteName = "6_select"; 
			sp_check.gameObject.SetActive(true);
		}else
		{
			sp_bg.spriteName = "6"; 
			sp_check.gameObject.SetActive(false);
		}
	}
}
