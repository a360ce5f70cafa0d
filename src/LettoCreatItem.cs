/*
 * Builds a wheel of 18 child items spaced 20 degrees apart, with even ones using the second
 * sprite. While goRotate is set it spins the wheel, moving the speed 0.1 toward zero each frame
 * from a start clamped to ±10 by RotateLotto.
 */
using UnityEngine;

public class LettoCreatItem : MonoBehaviour {
	
	public GameObject pre;
	
	bool goRotate;
	
	float theSpeed;
	// Use this for initialization
	void Start () {
		for(int i = 0 ; i < 18 ;i ++)
		{
			GameObject tempObj = NGUITools.AddChild(gameObject, pre,400);
			
			tempObj.transform.localRotation = Quaternion.Euler(0, 0,20*i);
			if(i%2 == 0)
			{
				tempObj.GetComponentInChildren<UIFilledSprite>().spriteName = "letto_item2";
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(goRotate)
		{
			if(Mathf.Abs(theSpeed) < 0.2f)
			{
				float tempZ = transform.localRotation.eulerAngles.z;
				// Snaps to the nearest lower angle of the form 20k + 10. Example: z 57 turns by
				// -(47 % 20) = -7 to 50, and the index is (50 - 10) / 20 = 2.
				transform.Rotate(new Vector3(0,0, -(tempZ - 10) % 20));
				goRotate = false;
				
				int resultIndex = (int)(transform.localRotation.eulerAngles.z - 10)/20;
				ShowResult(resultIndex);
			}
			else
			{
				if(theSpeed > 0)
				{
					
					theSpeed -= 0.1f;
				}
				else if(theSpeed < 0)
				{
					theSpeed += 0.1f;
				}
			   transform.Rotate(new Vector3(0,0,theSpeed));
			}
		}
	}
	
	
	
	public void  RotateLotto(float speed)
	{
		goRotate = true;
		if(speed > 10)
		{
			speed = 10;
		}
		else if(speed < -10)
		{
			speed = -10;
		}
		theSpeed = speed;
	}
	
	
	void ShowResult(int index)
	{
		
	}
}
