using UnityEngine;

/// <summary>
/// On a ride (ostrich, rabbit, motorcycle, skateboard): the ride lasts usedTime seconds of play,
/// and a hazard that hits it sets usedTime to 0 to end it at once. When it runs out the rider is
/// put back on its feet where the ride was, falling, and the ride is removed.
/// </summary>
public class PropsAction : MonoBehaviour {
	
	//坐骑剩余的时间（秒）
	public float usedTime = 10f;
	
	private bool isOver = false;
	
	void Start () {
	}
	
	void Update () {
		if(isOver)
			return;
		
		BodhiControl control = GetComponent<BodhiControl>();
		if(usedTime > 0)
		{
			// The time only runs while the game runs.
			if(!control.IsPause() && !control.hasEnd)
				usedTime -= Time.deltaTime;
			return;
		}
		
		isOver = true;
		GetOff(control);
	}
	
	//下坐骑
	private void GetOff(BodhiControl control)
	{
		GameObject rider = control.childBodhi;
		if(rider != null)
		{
			BodhiControl riderControl = rider.GetComponent<BodhiControl>();
			// BodhiChangeState refuses to leave a ride state, so the state is written directly first.
			riderControl.theRunState = bodhiRunState.nun;
			rider.transform.parent = GameObject.Find("Main Camera").transform.parent;
			rider.transform.position = new Vector3(rider.transform.position.x, rider.transform.position.y, 43.11243f);
			rider.transform.localEulerAngles = new Vector3(0, 90, 0);
			riderControl.BodhiChangeState(bodhiRunState.jumpDown);
		}
		Destroy(gameObject);
	}
}
