/*
 * A hazard that waits until a Player is within 600 units, then plays "Out" with a particle effect
 * and repeats "OpenMouth" at least one second apart. On contact, an AI only loses its ride. A
 * human who is riding loses the ride and the thorn is destroyed; otherwise "IamDead" is posted and
 * deadID is recorded.
 */
using UnityEngine;

public class ParisThornScript : MonoBehaviour {

	public int deadID;
	private bool canMove = false;	
	
	private bool isOpenMouthReady = true;	
	
	void Start() {
	}
	
	void FixedUpdate() {
		if(!canMove){
			 Collider[] nearby = Physics.OverlapSphere(this.transform.position,600);
		     foreach(Collider hit in nearby){
		          // Checking canMove again keeps a second player in the same sweep from restarting
		          // the animation.
		          if(hit.tag == "Player" && !canMove){
					canMove = true;
					animation.Play("Out");
					Instantiate(Resources.Load("ShowPartical2"), transform.position, transform.rotation);
				  }		
			 }
		}
		else if(!animation.IsPlaying("Out") && isOpenMouthReady)
		{
			animation.Play("OpenMouth");
			isOpenMouthReady = false;
			// WaitSecond allows the next OpenMouth one second later.
			Invoke("WaitSecond", 1);
		}
	}
	
	private void WaitSecond()
	{
		isOpenMouthReady = true;
	}
		
	private void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "Player"){

				if(other.GetComponent<NewFingerControl>().isAI)
				{
					SuperDead(other);
					return;
				}			
			
				if(!MainGameControl.IsGameOver){
				
					if(SuperDead(other))
					{
						Destroy(gameObject);
					}
					else{
						NotificationCenter.DefaultCenter.PostNotification(this,"IamDead");
						DeadInfo.SetDeadType(deadID);					
					}
				
					
				}
			
		}
	}
	
	/// <summary>
	/// Returns true and sets the prop's usedTime to 0 when the collider is a ride clone, or when
	/// Bodhi is in one of four ride states.
	/// </summary>
	private bool SuperDead(Collider other)
	{
		if(other.name != "Bodhi")
		{
			switch(other.name)
			{
				case "Ostrich(Clone)":
				case "Rabbit(Clone)":
				case "Motorcycle(Clone)":
				case "Skateboard(Clone)":
					other.gameObject.GetComponent<PropsAction>().usedTime = 0;
					return true;
			}
		}
		else
		{
			BodhiControl bodhi = other.gameObject.GetComponent<BodhiControl>();
			if(bodhi.theRunState == bodhiRunState.ostrich || bodhi.theRunState == bodhiRunState.rabbit 
				|| bodhi.theRunState == bodhiRunState.skateboard ||bodhi.theRunState == bodhiRunState.motorcycle)
			{
				other.transform.root.GetComponent<PropsAction>().usedTime = 0;
				return true;
			}
				
		}
		
		return false;
	}
}
