/*
 * Turns a three-faced level chooser in 120-degree steps when the first finger swipes left or
 * right, and tells the CareerView found in the scene to shift its own view. A turn starts only
 * when no turn is running, the CareerView exists and it is not moving. Update then advances the
 * rotation at turnSpeed degrees per second until exactly turnRo degrees are covered. initView
 * snaps the object to a given face, measured from the rotation captured in Awake.
 */
using UnityEngine;

public class GameCareerHolographicControl : MonoBehaviour {

	//用来被系列关卡获取每个个体的小模球信息
	public GameCareerPanel cp;
	CareerView mcv;
	

	public CareerView cv{
		get {
			// Looked up by the spawned object's name and cached; while that object is missing this
			// stays null and no turn can start.
			if(mcv==null){
				GameObject go = GameObject.Find("Prafab  level  choise(Clone)");
				if(go!=null){
					mcv=go.GetComponent<CareerView>();
				}
			}
			return mcv;
		}
	}


	Quaternion initQu;
	
	void Awake(){
		initQu = transform.localRotation;
	}
	
	void Start () {
		
	}

	bool isTurnning;
	float turnSpeed=180;
	float turnRo = 120;

	float curTurnRo;
	bool isTurnLeft;

	void Update () {
		
		if(isTurnning ){
		
			//rotation left
			if(isTurnLeft){
				float rotiaRo = turnSpeed * Time.deltaTime;
				curTurnRo += rotiaRo;
				if(curTurnRo >= turnRo){
					// Trims the overshoot so the total is exactly turnRo: going from 117 to 126
					// makes this step 9 - 6 = 3, landing on 120.
					rotiaRo = rotiaRo - (curTurnRo % turnRo);
				}
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y + rotiaRo,transform.localEulerAngles.z);
				if(curTurnRo >= turnRo){
					curTurnRo = 0;
					isTurnning = false;
				}
			}
			//rotation right
			else{
				float rotiaRo = turnSpeed * Time.deltaTime;
				curTurnRo += rotiaRo;
				if(curTurnRo >= turnRo){
					rotiaRo = rotiaRo - (curTurnRo % turnRo);
				}
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y - rotiaRo,transform.localEulerAngles.z);
				if(curTurnRo >= turnRo){
					curTurnRo = 0;
					isTurnning = false;
				}
			}
		}
	}


	
	public void turnLeft(){
		if(!isTurnning && cv!=null && !cv.IsMove){


			isTurnLeft = true;
			isTurnning = true;

			cv.clickRight ();
		}
	}

	public void turnRight(){
		if(!isTurnning && cv!=null && !cv.IsMove){
			isTurnLeft = false;
			isTurnning = true;
			
			cv.clickLeft ();
		}
	}
	
	
	public void initView(int pos){
		if (pos == 0) {
			// Position 0 is treated as the first face; each later face is 120 degrees further
			// round from the Awake rotation.
			pos = 1;
		}
		
		transform.localRotation = initQu;

		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y+(pos-1) * 120,transform.localEulerAngles.z);

	}
	
	void OnEnable(){
		// Subscribed here and removed in OnDisable, so a disabled chooser receives no gestures.
		FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += OnFingerDragMove ;
		FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
	}
	
	void OnDisable(){
		FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove ;
		FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
	}
	
	private void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if( fingerIndex != 0 )
			return;
		
	}
	private void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		if( fingerIndex != 0 )
			return;
		
	}
	
	private void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		
	}
	private void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if(fingerIndex != 0)
			return;
		
		if(direction == FingerGestures.SwipeDirection.LEFT)
		{
			turnLeft();
		}else if(direction == FingerGestures.SwipeDirection.RIGHT)
		{
			turnRight();
		}

	}
}
