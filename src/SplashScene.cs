using UnityEngine;
using System;

public class SplashScene : MonoBehaviour {

	public Texture splashTextureCN;
	public Texture christmasTextureBg;
	public Texture christmasTextureEN;
	public Texture christmasTextureCN;

	public GUITexture splashBG;
	public GUITexture splashLangue;

	private bool isChristmas;

	void Awake()
	{

		DontDestroyOnLoad(GlobalManager.instance.globalGameObject);

		DateTime now = DateTime.Now;

		// The holiday window runs from December 1 through January 10 and is judged by the device's
		// local clock.
		isChristmas = TimeUtil.GetIsInSpan(now,new DateTime(now.Year,12,1),new DateTime(now.Year,12,31,23,59,59)) 
			|| TimeUtil.GetIsInSpan(now,new DateTime(now.Year,1,1),new DateTime(now.Year,1,10,23,59,59));

		//set the english or chinese picture
		if(GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName != GlobalConfig.ENGLISH)
		{
			splashLangue.texture = splashTextureCN;
		}

		//solve adaption
		float scaleW = Screen.width/1136f;
		float scaleH = Screen.height/768f;
		float scale = scaleW > scaleH ? scaleW : scaleH;

		float width = 1136 * scale;
		float height = 768 * scale;

		//solve adaption
		splashBG.pixelInset = new Rect(-width/2,-height/2,width,height);
		// The language banner is 1046x413 at base scale, centred horizontally with its lower edge
		// 30 units below centre.
		splashLangue.pixelInset = new Rect(-1046 * scale/2f, -30 * scale, 1046 * scale, 413 * scale);
		
		//if has the obb file, then go and load the game, if no start go and load the obb file
		base.Invoke("nextScene",0.5f);
	}

	private void nextScene()
	{
		if(!UIAndDateBinding.IsAppStart())
		{
			UIAndDateBinding.StartDownloadObb();
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI()
	{
	}
	
	void result(string message)
	{
		Application.LoadLevel("MainMenu");
	}
}
