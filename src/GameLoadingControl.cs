/*
 * Shows the loading splash. Awake keeps the global object across scene loads, uses the Chinese
 * caption for non-English players and fits the images to the screen. Start hides the interstitial
 * ad and loads GlobelMember.LoadScene.
 */
using UnityEngine;
using System.Collections;

public class GameLoadingControl : MonoBehaviour {
	public Texture loadingTextureCN;
	public GUITexture loadingBG;
	public GUITexture loadingLangue;
	AsyncOperation asyc; //用来显示场景载入的进度
	void Awake() {
		DontDestroyOnLoad(GlobalManager.instance.globalGameObject);
		if(GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName != GlobalConfig.ENGLISH){
			loadingLangue.texture = loadingTextureCN;
		}
		
		// adjust the pic
		float widthScale = Screen.width*1f/1136f;
		float  heightScale = Screen.height*1f/768f;
		// The larger ratio lets the background cover the screen. On a 1136×640 screen, the ratios
		// are 1 and 0.833, so the scale is 1 and a centered 1136×768 image is cropped top and
		// bottom.
		float scale = widthScale > heightScale ? widthScale : heightScale;  
		
		float width =  1136 * scale;
		float height = 768 * scale;
		
		loadingBG.pixelInset = new Rect(-width/2, -height/2,width, height);
		// The 969×379 caption is scaled the same way, shifted 11 scaled units right of center, and
		// placed to start 15 scaled units below the center.
		loadingLangue.pixelInset = new Rect(-969*scale/2 + 11*scale, -15*scale, 969*scale, 379*scale);
	}
	
	// Use this for initialization
	void Start () {
		UIAndDateBinding.ShowInterstitialAd(false);
		Application.LoadLevel(GlobelMember.LoadScene);
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
			
		{
		}
	}
	
	IEnumerator loadScene(){
		asyc = Application.LoadLevelAsync(GlobelMember.LoadScene);
		yield return asyc;
	}
	
	int i = 0;
	private void addNum(){
		i++;	
	}
	
	void OnGUI(){
	}
}
