/*
 * Runs a three-slot carousel of career lists and the panels framing it. show slides the chosen
 * list to the center and the side panels in, while clickRight and clickLeft rotate the carousel
 * one step. Each move refills the incoming list's slot views from the career controller. Its
 * finish callback then reassigns the left, center and right roles and snaps all three objects into
 * place. isMove blocks new moves until that callback runs, and curListID records which list was
 * filled last so player-info and language changes refill it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CareerView : MonoBehaviour {

	#region careerlist
	public GameObject _shamoMove;
	public GameObject _fuhuoMove;
	public GameObject _baliMove;
	public GameObject _shamoContain;
	public GameObject _fuhuoContain;
	public GameObject _baliContain;
	
	public GameObject _lefeObj;
	public GameObject _rightObj;
	public GameObject _buttomObj;
	
	public float _gridWidth;
	public float _gridHeight;
	public int _maxperline;
	
	public Vector3 _leftPos;
	public Vector3 _centerPos;
	public Vector3 _rightPos;
	
	private ArrayList shamoItemList;
	private ArrayList fuhuoItemList;
	private ArrayList baliItemList;
	
	public float _flashTime=0.5f;
	/// <summary>
	/// Holds 1, 2 or 3 for the shamo, fuhuo and bali lists, set by whichever create coroutine ran
	/// last; it stays 0 until one of them runs.
	/// </summary>
	private int curListID;
	
	private GameObject leftObj;
	private GameObject centerObj;
	private GameObject rightObj;	


	private bool isMove;

	public List<CareeritemView> shaomoList;
	public List<CareeritemView> baliList;
	public List<CareeritemView> fuhuoList;

	#endregion

	public bool IsMove{
		get{
			return isMove;
		}
	}

	void Start(){
		GlobalManager.instance.globalEventController.PlayerInfoChangeEvent += refreshPlayerInfoChanged;
		GlobalManager.instance.globalEventController.LanguageChangeEvent += LanguageChangeEvent;
		
		EKASetInOtherScripts();
	}
	
	void Update(){
		
	}
	
	void OnDestroy(){
		GlobalManager.instance.globalEventController.PlayerInfoChangeEvent -= refreshPlayerInfoChanged;
		GlobalManager.instance.globalEventController.LanguageChangeEvent -= LanguageChangeEvent;
		
		StopCoroutine("createfuhuoCareer");
		StopCoroutine("createbaliCareer");
		StopCoroutine("createShaMoCareer");
	}
	
	/// <summary>
	/// state 1 or 2 rotates one step; any other state opens the list chosen by type: 2 fuhuo, 3
	/// bali, anything else shamo. The role fields are first set by the finish callback of that
	/// opening move, so show must run before any rotation.
	/// </summary>
	private void changeListState(int state,int type){
		if(isMove)
			return;
		if(state==1){
			// Stepping right goes shamo, fuhuo, bali and back to shamo: with curListID 1 the fuhuo
			// list is filled and slides in from the right.
			if(curListID==1){
				StartCoroutine(createfuhuoCareer());
			}else if(curListID==2){
				StartCoroutine(createbaliCareer());
			}else{
				StartCoroutine(createShaMoCareer());
			}
			
			
			// The left object is not tweened; moveLeftFinshed makes it the new right object and
			// snaps it to _rightPos without animation.
			TweenPosition.Begin(rightObj,_flashTime,_centerPos).onFinished += moveLeftFinshed;
			TweenPosition.Begin(centerObj,_flashTime,_leftPos);
		}else if(state==2){
			// Stepping left runs the same ring backwards: with curListID 1 the bali list is
			// filled.
			if(curListID==1){
				StartCoroutine(createbaliCareer());
			}else if(curListID==2){
				StartCoroutine(createShaMoCareer());
			}else{
				StartCoroutine(createfuhuoCareer());
			}
			
			
			TweenPosition.Begin(leftObj,_flashTime,_centerPos).onFinished += moveRightFinshed;
			TweenPosition.Begin(centerObj,_flashTime,_rightPos);
		}else if(type==2){
			
			StartCoroutine(createfuhuoCareer());
			
			TweenPosition.Begin(_fuhuoMove,_flashTime,_centerPos).onFinished += movefuhuoFinshed;
		}else if(type==3){
			StartCoroutine(createbaliCareer());
			TweenPosition.Begin(_baliMove,_flashTime,_centerPos).onFinished += movebaliFinshed;
		}else{
			StartCoroutine(createShaMoCareer());
			TweenPosition.Begin(_shamoMove,_flashTime,_centerPos).onFinished += moveShamoFinshed;
		}

			
		// Stays true until a finish callback clears it, so clicks made during the animation are
		// ignored.
		isMove=true;
	}
	
	private void movefuhuoFinshed(UITweener tweener){
		tweener.onFinished -= movefuhuoFinshed;
		// Opening on fuhuo fixes the ring order, with shamo on its left and bali on its right, the
		// same order the rotations step through.
		leftObj = _shamoMove;
		centerObj = _fuhuoMove;
		rightObj = _baliMove;
		
		leftObj.transform.localPosition = _leftPos;
		centerObj.transform.localPosition = _centerPos;
		rightObj.transform.localPosition = _rightPos;
		isMove=false;
	}
	private void movebaliFinshed(UITweener tweener){
		tweener.onFinished -= movebaliFinshed;
		leftObj = _fuhuoMove;
		centerObj = _baliMove;
		rightObj = _shamoMove;
		
		leftObj.transform.localPosition = _leftPos;
		centerObj.transform.localPosition = _centerPos;
		rightObj.transform.localPosition = _rightPos;
		isMove=false;
	}
	
	private void moveShamoFinshed(UITweener tweener){
		tweener.onFinished -= moveShamoFinshed;
		leftObj = _baliMove;
		centerObj = _shamoMove;
		rightObj = _fuhuoMove;
		
		leftObj.transform.localPosition = _leftPos;
		centerObj.transform.localPosition = _centerPos;
		rightObj.transform.localPosition = _rightPos;
		isMove=false;
	}
	
	private void moveRightFinshed(UITweener tweener){
		tweener.onFinished -= moveRightFinshed;
		
		// After the left object reaches the center, the old center becomes the right object and
		// the old right wraps around to the left slot.
		GameObject temp = leftObj;
		leftObj = rightObj;
		rightObj = centerObj; 
		centerObj = temp;
		
		leftObj.transform.localPosition = _leftPos;
		centerObj.transform.localPosition = _centerPos;
		rightObj.transform.localPosition = _rightPos;
		isMove=false;
	}
	
	private void moveLeftFinshed(UITweener tweener){
		tweener.onFinished -= moveLeftFinshed;
		
		// Mirror of moveRightFinshed: the old right becomes the center, the old center moves left,
		// and the old left wraps to the right slot.
		GameObject temp = rightObj;
		rightObj = leftObj;
		leftObj = centerObj; 
		centerObj = temp;
		
		leftObj.transform.localPosition = _leftPos;
		centerObj.transform.localPosition = _centerPos;
		rightObj.transform.localPosition = _rightPos;
		isMove=false;
	}
	
	#region CareerList
	
	private IEnumerator createShaMoCareer(){
		// Set before loading, so a later refresh rebuilds this list even when loading finds no
		// modes.
		curListID=1;
		ArrayList careerList = GlobalManager.instance.careerController.GetCareerModeByType(1);
		
		if(careerList==null || careerList.Count<=0){
			if(shamoItemList!=null){
				foreach (BankShopItemView objItem in shamoItemList){
					NGUITools.Destroy(objItem.gameObject);
				}
			}
			shamoItemList=null;
		}else{

			int len = careerList.Count;
			
			if(shamoItemList==null){
				shamoItemList = new ArrayList();
			}
			
			// Each slot j below the number of modes gets mode j, or no mode if that entry is null;
			// slots past the end keep their old contents, so with 5 slots and 3 modes, slots 3 and
			// 4 are left as they were.
			for(int j=0;j<shaomoList.Count;j++){
				if(j<len){
					if(careerList[j]!=null){
						CareerMode careerMode = careerList[j] as CareerMode;
						shaomoList[j].init(careerMode);
					}else{
						shaomoList[j].init();
					}
				}
			}
		}
		// All the work comes before this single yield, so StartCoroutine fills the slots at once
		// and not on a later frame.
		yield return 0;
	}
	
	private IEnumerator createfuhuoCareer(){
		curListID=2;
		ArrayList careerList = GlobalManager.instance.careerController.GetCareerModeByType(2);
		
		int len = careerList.Count;
		
		if(len<=0){
			if(fuhuoItemList!=null){
				foreach (BankShopItemView objItem in fuhuoItemList){
					NGUITools.Destroy(objItem.gameObject);
				}
			}
			fuhuoItemList=null;
		}else{
			if(fuhuoItemList==null){
				fuhuoItemList = new ArrayList();
			}
			
			for(int j=0;j<fuhuoList.Count;j++){
				if(j<len){
					if(careerList[j]!=null){
						CareerMode careerMode = careerList[j] as CareerMode;
						fuhuoList[j].init(careerMode);
					}else{
						fuhuoList[j].init();
					}
				}
			}
		}
		yield return 0;
	}
	
	private IEnumerator createbaliCareer(){
		curListID=3;
		ArrayList careerList = GlobalManager.instance.careerController.GetCareerModeByType(3);
		
		int len = careerList.Count;
		
		if(len<=0){
			if(baliItemList!=null){
				foreach (BankShopItemView objItem in baliItemList){
					NGUITools.Destroy(objItem.gameObject);
				}
			}
			baliItemList=null;
		}else{
			
			if(baliItemList==null){
				baliItemList = new ArrayList();
			}
			
			for(int j=0;j<baliList.Count;j++){
				if(j<len){
					if(careerList[j]!=null){
						CareerMode careerMode = careerList[j] as CareerMode;
						baliList[j].init(careerMode);
					}else{
						baliList[j].init();
					}
				}
			}
		}
		yield return 0;
	}
	
	#endregion

	/// <summary>
	/// Refills the list that curListID names; before any list has been filled, this falls through
	/// to shamo.
	/// </summary>
	public void refreshPlayerInfoChanged(){
		if(curListID==2){
			StartCoroutine(createfuhuoCareer());
		}else if(curListID==3){
			StartCoroutine(createbaliCareer());
		}else {
			StartCoroutine(createShaMoCareer());
		}
	}
	
	public void LanguageChangeEvent(){
		refreshPlayerInfoChanged();
	}

	#region common
	public void show(int type){
		changeListState(0,type);
		// The side and bottom panels start 500 units out and slide back to zero over _flashTime,
		// in step with the list's own move.
		_lefeObj.transform.localPosition = new Vector3(-500,0,0);
		_rightObj.transform.localPosition = new Vector3(500,0,0);
		_buttomObj.transform.localPosition = new Vector3( 0, -500, 0 );
		TweenPosition.Begin(_lefeObj,_flashTime,Vector3.zero);
		TweenPosition.Begin(_rightObj,_flashTime,Vector3.zero);
		TweenPosition.Begin(_buttomObj,_flashTime,Vector3.zero);
	}
	
	public void hide(){
		GlobelMember.IsWin=false;
		// Only the left panel's tween carries hideComplete, so the view is destroyed when that
		// tween ends and unused assets are released afterwards.
		TweenPosition.Begin(_lefeObj,_flashTime,new Vector3(-500,0,0)).onFinished+=hideComplete;
		TweenPosition.Begin(_rightObj,_flashTime,new Vector3(500,0,0));
		TweenPosition.Begin(_buttomObj,_flashTime,new Vector3( 0, -500, 0 ));
	}
	
	private void hideComplete(UITweener tweener){
		tweener.onFinished-=hideComplete;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public void clickRight(){
		changeListState(1,0);
	}
	
	public void clickLeft(){
		changeListState(2,0);
	}
	
	public void btnRight(){
		// Forwards the turn to the GameCareerHolographicControl on the object named SphereControl.
		GameCareerHolographicControl layer = GameObject.Find("SphereControl").GetComponent<GameCareerHolographicControl>();
		if(layer!=null){
			layer.turnLeft();
		}
	}
	
	public void btnLeft(){
		GameCareerHolographicControl layer = GameObject.Find("SphereControl").GetComponent<GameCareerHolographicControl>();
		
		if(layer!=null){
			layer.turnRight();
		}
	}
	#endregion
	/// <summary>
	/// Called once from Start, so EKA_click_Back runs on the start menu as this view opens; a
	/// missing menu object or component clears escape handling with null and logs an error.
	/// </summary>
	void EKASetInOtherScripts() {
		GameObject obj = GameObject.Find("Panel  Start Menu new");
		if(obj != null) {
			GameStarMenuUI gsmu = obj.GetComponent<GameStarMenuUI>();
			if(gsmu != null) {
				gsmu.EKA_click_Back();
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
