using UnityEngine;

public class DeadZone : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Kills only the human player; AI runners pass through. The death type is set even when the
	/// game is already over.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{	
			if(other.GetComponent<NewFingerControl>().isAI)
				return;
			
			if(!MainGameControl.IsGameOver){
				NotificationCenter.DefaultCenter.PostNotification(this,"IamDead");
			}

			DeadInfo.SetDeadType(41);
		}
	}
}
