/*
 * Loops a nine-frame sprite animation over 0.18 seconds and destroys the parent object once one
 * second has passed.
 */
using UnityEngine;

public class UI_Warning : MonoBehaviour {
	private UISprite sp;
	private float TotalTime = 0.18f;
	private float TotalFrame = 9;
	
	
	private float LifeTime = 1f;
	//当前播放的帧数
	private int curFrame = 1;
	void Start () {
		
		sp = GetComponent<UISprite>();
		
		// 0.18 / 9 gives 0.02 seconds, so changeFrame runs about fifty times before the object is
		// destroyed.
		float  interval = TotalTime / TotalFrame;
		InvokeRepeating ("changeFrame", interval ,interval);
	}
	
	void Update () {
		
		
		LifeTime -= Time.deltaTime;
		if (LifeTime <= 0)
		{
			Destroy(transform.parent.gameObject);
		}
	}
	
	
	void changeFrame()
	{
		// After frame 9, curFrame reaches 10 and wraps to 1, so the names cycle "10001" through
		// "10009".
		if (curFrame > 9)
		{
			curFrame = 1;
			
		}
		
		sp.spriteName = "1000"+ curFrame;
		curFrame ++;
	}
	
}
