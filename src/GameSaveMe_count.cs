/*
 * Shows a three-second countdown label; when it reaches zero it posts "ReliveBodhi" and invokes
 * the Closeback passed to showView, which must not be null.
 */
using UnityEngine;

public class GameSaveMe_count : MonoBehaviour {
	public UILabel lb_threeCount;
	
	int MaxThreeTime = 3;
	int curThreeTime = 1;
	int spaceThreeTime =1;

	Closeback _closeback;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void showView(Closeback closeback)
	{
		_closeback = closeback;
		curThreeTime = MaxThreeTime;
		lb_threeCount.text = curThreeTime.ToString();
		
		// Ticks once per second, with the first tick after one second, so the label shows 3, 2, 1,
		// 0.
		InvokeRepeating("AnimationLastThreeCount",spaceThreeTime,spaceThreeTime);
	}
	
	void AnimationLastThreeCount()
	{
		curThreeTime -= spaceThreeTime;
		if(curThreeTime <= 0)
		{
			CancelInvoke("AnimationLastThreeCount");
			NotificationCenter.DefaultCenter.PostNotification(this, "ReliveBodhi");
            _closeback.Invoke();
		}
		lb_threeCount.text = curThreeTime.ToString();
	}
}
