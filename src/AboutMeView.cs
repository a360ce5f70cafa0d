/*
 * Shows a text panel that scrolls upward in a loop, keeps its two labels in the current language,
 * and closes on the escape key. Two copies of the text move at the same speed, one objHeight
 * apart, so one comes up from below as the other leaves. initValue sizes the colliders and clip
 * area from the screen and sets objHeight, which each tween reads when it is started. Closing
 * hands escape handling back to the start menu before the view is destroyed.
 */
using UnityEngine;

public class AboutMeView : MonoBehaviour {

	#region about me
	public UISprite _bgSp;
	public UILabel _decTxt;
	public UILabel _decCycleTxt;
	
	public UIPanel _dragPanel;
	public GameObject _dragObj;
	public GameObject _dragCycleObj;
	
	public BoxCollider _bgBox;
	public BoxCollider _dragBox;
	
	public GameObject _flashObj;
	#endregion
	
	private TweenPosition curUITween;
	
	private float showHeight=0;
	private float objHeight=0;

	private float dragintervalHeight=1000;
	private float interval=0.01f;
	
	
	void Awake(){
		_decTxt.text = GlobalManager.instance.languageController.GetLanguageByID(53);
		_decCycleTxt.text = GlobalManager.instance.languageController.GetLanguageByID(53);
		initValue();
		GlobalManager.instance.globalEventController.LanguageChangeEvent+=LanguageChangeEvent;
	}
	
	void Start(){
		_dragObj.transform.localPosition = new Vector3(0,0,0);
		_dragCycleObj.transform.localPosition = new Vector3(0,-objHeight,0);
		
		// The first copy travels only from 0 to objHeight, half of every later trip, so its
		// duration is halved to keep the same speed; with objHeight 800 this pass takes 8 s and
		// each later pass 16 s.
		TweenPosition.Begin(_dragObj, interval*objHeight, new Vector3(0,objHeight,0)).onFinished+=onDragFinish;
		TweenPosition.Begin(_dragCycleObj, interval*objHeight*2, new Vector3(0,objHeight,0)).onFinished+=onDragCycleFinish;
		
		StartCoroutine(EscapeKeyInfo.DelaySetKeyActivity(0, OnClickClose));
	}
	
	void Update(){
		
	}
	
	void OnDestroy(){
		GlobalManager.instance.globalEventController.LanguageChangeEvent-=LanguageChangeEvent;
	}

	void onDragFinish(UITweener tweener){
		
		tweener.onFinished-=onDragFinish;
		_dragObj.transform.localPosition = new Vector3(0,-objHeight,0);
		//->bottom
		TweenPosition.Begin(_dragObj, interval*objHeight*2, new Vector3(0,objHeight,0)).onFinished+=onDragFinish;
	}
	
	
	void onDragCycleFinish(UITweener tweener){
		tweener.onFinished-=onDragCycleFinish;
		_dragCycleObj.transform.localPosition = new Vector3(0,-objHeight,0);
		//->bottom
		TweenPosition.Begin(_dragCycleObj, interval*objHeight*2, new Vector3(0,objHeight,0)).onFinished+=onDragCycleFinish;
	}
	
	
	void OnClickClose(){
		EKASetInOtherScripts();	
		NGUITools.Destroy(gameObject);
	}
	
	void LanguageChangeEvent(){
		_decTxt.text = GlobalManager.instance.languageController.GetLanguageByID(53);
		_decCycleTxt.text = GlobalManager.instance.languageController.GetLanguageByID(53);
		initValue();
	}
	
	void initValue(){
		// Fits a 1024x768 reference by the smaller ratio; at 1280x720, s is 0.9375, which gives a
		// 1365x768 reference area and a showHeight of 668.
		float widthScale = Screen.width/1024f;
		float heightScale = Screen.height/768f;
		float s = widthScale<heightScale?widthScale:heightScale;
		float ssWidth = Screen.width/s;
		float ssHeight = Screen.height/s;
		showHeight = Screen.height/s-100;
		// Because objHeight is read only when a tween starts, a value recomputed after a language
		// switch takes effect from each copy's next pass.
		objHeight=_decTxt.actualSize.y+_decTxt.transform.localPosition.y*4+showHeight;
		_bgBox.size = new Vector3(ssWidth,ssHeight,_bgBox.size.z);
		_bgBox.center = new Vector3(0,-ssHeight/2,_bgBox.center.z);
		
		_dragBox.size = new Vector3(_dragBox.size.x,ssHeight/s,1);
		_dragBox.center = new Vector3(0,-ssHeight/s/2,0);
		
		_dragPanel.clipRange = new Vector4(_dragPanel.clipRange.x,-showHeight/2,_dragPanel.clipRange.z,showHeight);
	}
	
	void EKASetInOtherScripts() {
		// If the start menu object or its component is missing, escape handling is cleared with
		// null and an error is logged instead.
		GameObject obj = GameObject.Find("Panel  Start Menu new");
		if(obj != null) {
			GameStarMenuUI gsmu = obj.GetComponent<GameStarMenuUI>();
			if(gsmu != null) {
				gsmu.EKA_SetShowQuitGameDialog();
			} else {
				EscapeKeyInfo.SetEKeyActivity(null);
				Debug.LogError("gsmu is null");
			}
		} else {
			EscapeKeyInfo.SetEKeyActivity(null);
			Debug.LogError("PSMN is null");
		}
	}
}
