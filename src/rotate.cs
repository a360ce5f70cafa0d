/*
 * Turns the object around the Y axis with a one-finger drag in the left third of the screen. After
 * the finger lifts it keeps turning with the last drag speed, which decays by 100 per second until
 * it reaches zero.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
	
	private  Vector3  angles;		//记录相机的旋转角度
	
	private  float  x		= 0.0f;	//相机的旋转角度
	
	private  float  theSpeed = 0.0f;//相机绕Y轴旋转的速度

	private float xSpeed =100;	//相机绕Y轴旋转的速度	
	
	// Use this for initialization
	void Start () {
		angles = transform.eulerAngles;
		x = angles.y;
	}
	
	//第一人称控制
	void Update () 
	{
		//如果手指头数为1
		if(Input.touchCount == 1)  
		{
			// A new touch in the left third stops any leftover coasting spin.
			if (Input.GetTouch(0).phase == TouchPhase.Began)//开始触摸
			{
				if(Input.GetTouch(0).position.x < Screen.width/3)
				{
					theSpeed = 0;
				}
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved)	//移动
			{
				if(Input.GetTouch(0).position.x < Screen.width/3)
				{
					// Horizontal drag input sets this frame's turn, and the same value is kept as
					// the coasting speed for after release.
					theSpeed = Input.GetAxis("Mouse X") * xSpeed * 0.02f;
					x -= theSpeed;
					transform.eulerAngles = new Vector3(0,x,0);
				}
			}
		}
		else{
			// Decay example: theSpeed 5 with deltaTime 0.02 drops to 3, and the clamp stops it at
			// zero instead of letting it reverse direction.
			if(theSpeed > 0){
				theSpeed -= (100 * Time.deltaTime);
				x -= theSpeed;
				if(theSpeed < 0){
					theSpeed = 0;
				}
				transform.eulerAngles = new Vector3(0,x,0);
			}else if(theSpeed <0){
				theSpeed += (100 * Time.deltaTime);
				x -= theSpeed;
				if(theSpeed > 0){
					theSpeed = 0;
				}
				transform.eulerAngles = new Vector3(0,x,0);
			}
		}
	}	
}
