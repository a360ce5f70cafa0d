/*
 * Bramble hazard that springs once a Player-tagged collider comes within 600 units: it plays its
 * attack animation, a sound and a particle effect a single time. On contact, an AI runner is only
 * affected near the end of its run, while the human player either loses an active ride, which
 * destroys the bramble, or dies through the IamDead notification. SuperDead decides between the
 * two cases by the collider's name and the runner's state.
 */
using UnityEngine;

public class bramblesScript : MonoBehaviour {

	public int deadID;

	private bool canMove;
	
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<AudioSource>();
		// The audio property refers to the AudioSource added on the line above, so the clip is set
		// on that new component.
		audio.clip = Resources.Load("Audio/SoundEffect/brambles") as AudioClip;
	}
	
	void FixedUpdate () {
		// canMove latches to true on first detection, so the overlap scan and the attack effects
		// happen only once.
		if(!canMove){
			Collider[] cols = Physics.OverlapSphere(transform.position, 600f);
			foreach (Collider c in cols) {
				if (c.tag == "Player"){
					canMove = true;
					animation.Play("attack");
					audio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
					audio.Play();
					Instantiate(Resources.Load("ShowPartical2"), transform.position + new Vector3(0, 30, -50), transform.rotation);
					break;
				}
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
        if (other.tag == "Player") {
			NewFingerControl aiView = other.GetComponent<NewFingerControl>();
			if(aiView.isAI){
				// AI runners are hit only near the end of the distance, e.g. with rundis 500 a
				// curRundis of 490 or more counts.
				if(aiView.info.curRundis >= aiView.info.rundis - 10){
					SuperDead(other);
				}
			}else{
				// After game over, further contacts are ignored.
				if(!MainGameControl.IsGameOver){
					if(SuperDead(other)) {
						// A ride absorbed the hit, so the bramble is removed and the player lives
						// on.
						Destroy(gameObject);
						return;
					}else{
						NotificationCenter.DefaultCenter.PostNotification(this,"IamDead");
						DeadInfo.SetDeadType(deadID);
					}
				}
			}
        }
    }



	private bool SuperDead(Collider other)
	{
		// Returns true when the hit falls on an ostrich, rabbit, skateboard or motorcycle, either
		// as Bodhi in one of those states or as the spawned clone itself, after setting the
		// PropsAction usedTime to zero; any other case returns false.
		switch(other.name)
		{
		case "Bodhi":
			BodhiControl bodhiControl = other.gameObject.GetComponent<BodhiControl>();
			if(bodhiControl.theRunState == bodhiRunState.ostrich ||
			   bodhiControl.theRunState == bodhiRunState.rabbit ||
			   bodhiControl.theRunState == bodhiRunState.skateboard ||
			   bodhiControl.theRunState == bodhiRunState.motorcycle)
			{
				other.transform.root.GetComponent<PropsAction>().usedTime = 0f;
				return true;
			}
			break;
			
		case "Ostrich(Clone)":
		case "Rabbit(Clone)":
		case "Motorcycle(Clone)":
		case "Skateboard(Clone)":
			other.gameObject.GetComponent<PropsAction>().usedTime = 0f;
			return true;
		}
		
		return false;
	}
}
