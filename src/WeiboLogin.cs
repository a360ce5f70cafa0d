/*
 * Takes a login result string, stores the player's id, name and picture URL, and posts them to a
 * server whose XML reply sets money, level and score. It then loads the avatar, from a cached PNG
 * if one exists or by download, shows it and the name, and closes the login view. Control runs
 * theLogin, serverUpdata, loadImage, then downLoadImage or LoadTexture, ChangeMaterial and
 * AddStart.
 */
using UnityEngine;
using System.Collections;

public class WeiboLogin : MonoBehaviour {
	
	private Texture2D headPic;
	public GameObject loginIcon;
	public GameObject logoutIcon;
	public GameObject theobj;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void OffLinePlay(){
		//start menu
		GameObject.Find("Main_Button").GetComponent<MainMenuButton>().buttonsShow();
		GameObject.Find("LoginView").GetComponent<LoginVIewControl>().DestroyLoginView();
		
		return;
	}
	
	private void FBLogin(){
	}
	
	private void SinaLogin()
	{
		
	}
	
	private void SinaLogout()
	{
	}
	
	
	private void facebookLogin()
	{
		
	}
	
	private void facebookLogout()
	{
		
	}
	
	private void ChangeToWaiting()
	{
	}
	
	private void theLogin(string ss)
	{
		ChangeToWaiting();
		// ss must hold id, name and URL on three lines; fewer lines throw, as does an empty id at
		// theID[0].
		string[] lines = ss.Split ('\n');
		
		string theID = lines[0];
		string theName = lines[1];
		string theURL = lines[2];
		
		GlobelMember.player.name = theName;
		GlobelMember.player.id = theID;
		GlobelMember.player.url = theURL;
		
		PlayerPrefs.SetString("userID",theID);
		// An id starting with 'f' marks a Facebook login, 'w' a Weibo login; any other start
		// leaves the state unchanged.
		if(theID[0]=='f'){
			GlobelMember.theLoginState = LoginState.facebook;
		}
		else if(theID[0]=='w'){
			GlobelMember.theLoginState = LoginState.weibo;
		}
		
		StartCoroutine(serverUpdata());
	}
	
	
	private IEnumerator serverUpdata(){
		//get id and name
		string theID = GlobelMember.player.id;
		string theName = GlobelMember.player.name;
		string theURL = GlobelMember.player.url;

		WWWForm form = new WWWForm();
		form.AddField("name", theName);
		form.AddField("weiboID", theID);
		form.AddField("image", theURL);
		
		WWW www = new WWW("http://game.example/GameRun/createAccount.php?", form);
		yield return www;
		
		//read data from xml format
		if (string.IsNullOrEmpty(www.error)) {
			System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
			// With no resolver, loading the reply fetches no external resources it references.
			xdoc.XmlResolver = null;
			xdoc.LoadXml(www.text);
			
			xmlDocReader(xdoc);
		}
		// Runs even when the request failed, so the avatar and menu still appear.
		loadImage();
	}
	
	private void xmlDocReader(System.Xml.XmlDocument xdoc){
		// Expects a root element; its money, level and score children are parsed as integers and
		// other names are ignored.
		System.Xml.XmlNodeList nodelist = xdoc.SelectSingleNode("root").ChildNodes;
		foreach(System.Xml.XmlElement x in nodelist)
		{
			if(x.Name=="money"){
				GlobelMember.player.money = int.Parse(x.InnerText);	
			}
			if(x.Name=="level"){
				GlobelMember.player.level = int.Parse(x.InnerText);	
			}
			if(x.Name=="score"){
				GlobelMember.player.score = int.Parse(x.InnerText);	
			}
		}
	}
	
	private void ChangeMaterial(Texture2D theFace){
		UITexture uiTexture = GameObject.Find("face_Image").GetComponent<UITexture>();
		
		uiTexture.enabled = true;
		uiTexture.mainTexture = theFace;
	}
	
	private void AddStart(){
		// Shows the name and, on the next line, "level:" followed by the level.
		GameObject.Find("user_name").GetComponent<UILabel>().text = GlobelMember.player.name+"\n"+"level:"+GlobelMember.player.level;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MenuControl>().MoveBack();
		Destroy(GameObject.Find("LoginView"));
	}
		
	private void loadImage(){
		UserInfo ui = GlobelMember.player;
		
		string theURL = ui.url;
		string theFacebookID = ui.id;
		
		/*
		 * the persistentDataPath
		 * 	PC: unity path and %userprofile%\AppData\LocalLow\CompanyName\ProductName
		 *  IOS: Application/APP-ID/Documents
		 *  Android: /mnt/sdcard/Android/data/package name/files on External storage or Phone/Android/data/<package name>/files 
		 *  
		 *  in menu form this will get:
		 *  iOS : /var/mobile/Applications/<application id>/Documents
	　　 *  Android :/data/data/<package name>/files
		*/
		string imagePath = Application.persistentDataPath + "/" + theFacebookID + ".png";
		// The cache file is named after the player id, so each account keeps its own picture.
		if (!System.IO.File.Exists(imagePath)) {
			StartCoroutine(downLoadImage(theURL,theFacebookID,ui));
		} else {
			StartCoroutine(LoadTexture(theFacebookID,ui));
		}
	}
	
	private IEnumerator downLoadImage (string url,string ID,UserInfo ui) {
		WWW image = new WWW(url);
		
		yield return image;
		
		// The file is written before the avatar is shown, so the next login loads it from disk; a
		// failed download is not kept, so the next login tries again.
		if (string.IsNullOrEmpty(image.error)) {
			SaveTextureToFile (image.texture, ID);
		}
		// Assigned even when the download failed, so the avatar and menu steps still run.
		ui.headPic = image.texture;
		headPic = image.texture;
		ChangeMaterial(headPic);
		AddStart();
	}

	
	private IEnumerator LoadTexture (string ID,UserInfo ui) {
		// Reads the cached PNG back through a file URL.
		WWW headImage = new WWW("file://" + Application.persistentDataPath + "/" + ID + ".png");
		
		yield return headImage;
		
		ui.headPic = headImage.texture;
		headPic = headImage.texture;
		ChangeMaterial(headPic);
		AddStart();
	}

	
	private void SaveTextureToFile (Texture2D myTexture ,string userName) {
		string url = Application.persistentDataPath + "/" + userName + ".png"; 
		// Encodes the texture as PNG and overwrites any file already at that path.
		System.IO.File.WriteAllBytes(url, myTexture.EncodeToPNG ()); 
	}
}
