/*
 * Handles the local player's death and revival through notifications. Start picks the first
 * "Player"-tagged object that is not an AI. "IamDead" either ends the game or, when isDirectDead
 * is false, shows the save-me UI, stops the runner and stores the nearest ground point.
 * "ReliveBodhi" later drops the runner above that point, clears nearby hazards and switches to the
 * relive state. isDead blocks repeated deaths until revival.
 */
using UnityEngine;

public class NewReliveControl : MonoBehaviour 
{
    public float godTime = 3;
    /// <summary>
    /// When true, a death goes straight to game over without a save offer.
    /// </summary>
    public bool isDirectDead = true;
	
	//自己是个Player在游戏场景下的一个gameobject
	private GameObject bodhi;
	
	//因为落地点和死亡点不是一个点,所以在离地只有等检测到落地点了才出现save界面
	//判断是否死了的标志符,防止重复触发函数导出save界面的错误
	private bool isDead = false;	
	
	//自己记录的复活点  一旦离地就会赋予改变 保证得到的总是最近的复活点
	private Vector3 myRelivePoint;
	
	private bodhiRunState tmpState;
	
	void Start () 
	{				
		NotificationCenter.DefaultCenter.AddObserver(this, "IamDead");
		NotificationCenter.DefaultCenter.AddObserver(this, "ReliveBodhi");
        NotificationCenter.DefaultCenter.AddObserver(this, "SaveBodhiTimeOut");
		
		//找就好
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		// If every player is an AI, bodhi stays null.
		foreach(GameObject a in players)
		{			
			if(!a.GetComponent<NewFingerControl>().isAI)
			{
				bodhi = a;
				break;
			}
		}
	}
	
	private void SaveBodhiTimeOut()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "GameOver");
		MainGameControl.lastReliveState = GamePlayState.GAMEOVER;
	}
	
	private void ReliveBodhi()
	{
		ToReliveBodhi();
	}
	
	private void IamDead()
	{
		//如果已经死了 别再来导致save界面的重新弹出
		if(isDead)
			return;
		
		isDead = true;			
		
		//第一张图死了不给save
		if(GlobelMember.LoadedLevel == "y0n")
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"pm_PopSaveMe");
			isDead = false;
			return;
		}
		
		if(isDirectDead)
		{
			bodhi.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.die);
			// Above y = -300 the game ends at once. Lower than that, it ends after a 2 second
			// delay.
			if(bodhi.transform.gameObject.transform.position.y > -300)
				CallGameOver();
			else
				Invoke("CallGameOver", 2f);			
		}
		else
		{
			GameObject.Find("Prefab_GamePause").GetComponent<GamePauseControl>().hideBtnPause();
			
			NotificationCenter.DefaultCenter.PostNotification (this,"event_showGameSaveMe");
			MainGameControl.lastReliveState = GamePlayState.RELIVE;			
			MainGameControl.gamePlayState = GamePlayState.RELIVE;
			
			bodhi.GetComponent<BodhiControl>().justGo = false;
			
			bodhi.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.die);
				
			GetTheRelivePointOnFloor();
		}		
	}
	
	private void CallGameOver()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "GameOver");
		MainGameControl.lastReliveState = GamePlayState.GAMEOVER;
		
	}
	
	private void GetTheRelivePointOnFloor()
	{										
		// Looks for colliders tagged "groundcollider" within 800 units and keeps the one whose
		// transform is closest, with z fixed. min of -1 marks that nothing has been found yet. If
		// nothing is found, the point stays at the origin.
		Collider[] colliders = Physics.OverlapSphere(bodhi.transform.position, 800);
		
		Vector3 point = new  Vector3(0,0,0);
		Vector3 tmp =  new Vector3(0,0,0);
		
		float min = -1;
		foreach(Collider ground in colliders)
	  	{
		   	if(ground.CompareTag("groundcollider"))
			{
				tmp =  new Vector3(ground.transform.position.x, ground.transform.position.y,43.11243f);
				
				//取出第一个进行初始化
				if(min == -1)
				{
					point = tmp;				
					min = Vector3.Distance(point, bodhi.transform.position);
				}
				else if(Vector3.Distance(tmp, bodhi.transform.position) < min)
				{
					point = tmp;
					min = Vector3.Distance(point, bodhi.transform.position);
				}
			}
		}		
		myRelivePoint = new Vector3(point.x, point.y, point.z);		
	}
	
	private void ToReliveBodhi()
	{		
		isDead = false;
		
		MainGameControl.lastReliveState = GamePlayState.PLAY;
		
		BodhiControl bodhiControl = bodhi.GetComponent<BodhiControl>();
		
		bodhiControl.hasEnd = false;
		bodhiControl.theRunState = bodhiRunState.nun;
		bodhi.transform.position = myRelivePoint;		
		// The runner is lifted 400 units on levels starting with "c" or "u" and 500 on all others,
		// so it drops onto the ground.
		if(GlobelMember.LoadedLevel.Substring(0,1) == "c" || GlobelMember.LoadedLevel.Substring(0,1) == "u")
		{
			bodhi.transform.position += new Vector3(0, 400, 0);
		}
		else
		{
			bodhi.transform.position += new Vector3(0, 500,0);
		}
		
		GameObject.Find("Prefab_GamePause").GetComponent<GamePauseControl>().showBtnPause();
		
		CleanDangerousElement();
		
		bodhiControl.BodhiChangeState(bodhiRunState.relive);
		bodhiControl.justGo = true;
	}
	
	private void CleanDangerousElement()
	{		
		GameObject[] dangerous = GameObject.FindGameObjectsWithTag("dangerous");
		foreach(GameObject hazard in dangerous)
		{
			// Hazards within 800 units horizontally are removed. For a child hazard, its whole
			// root hierarchy is destroyed.
			if(Mathf.Abs(hazard.transform.position.x - bodhi.transform.position.x) < 800)
			{
				if(hazard.transform.parent == null)
					Destroy(hazard);
				else
					Destroy(hazard.transform.root.gameObject);				
			}
		}
	}
}
