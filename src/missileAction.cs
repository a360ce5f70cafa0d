/*
 * Missile hazard that plays its sound on start and is removed once the player is more than 2000
 * units past it on x. Each physics step it makes nearby AI runners that are still running jump
 * over it. On contact, an AI runner goes only through SuperDead, while the human player either
 * loses an active ride or dies, after which the missile is hidden by InvisibleMissile instead of
 * being destroyed.
 */
using UnityEngine;

public class missileAction : MonoBehaviour {
    public int deadID;

	private GameObject player;
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		audio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
		audio.Play();
	}

	void FixedUpdate () {
		Collider[] cols = Physics.OverlapSphere(transform.position, 100f);
		foreach (Collider c in cols) {
			if (c.tag == "Player"){
				NewFingerControl aiView = c.GetComponent<NewFingerControl>();
				if(aiView.isAI){
					// An AI jumps only while in run state with at least 20 units left, e.g. rundis
					// 300 triggers at curRundis 280 but not at 281.
					if(aiView.info.curRundis <= aiView.info.rundis - 20 && aiView.GetComponent<BodhiControl>().theRunState == bodhiRunState.run){
									aiView.JumpPress();
				}
				}

			}
		}
		// Compares against the Player-tagged object found at Start; the parent is destroyed once
		// that object is over 2000 units ahead.
		if(player.transform.position.x - transform.position.x >2000){
			Destroy(transform.parent.gameObject);
		}
	}
	
	void OnTriggerEnter (Collider other) {
        if (other.tag == "Player") {
			if(other.GetComponent<NewFingerControl>().isAI){
				SuperDead(other);
				return;
			}

			// A player already in the die state just makes the missile disappear.
			if(other.gameObject.GetComponent<BodhiControl>().theRunState == bodhiRunState.die){
				InvisibleMissile();
			}
			if(!MainGameControl.IsGameOver){
				if(SuperDead(other)) {
					return;
				}else{
					// Death path: sets the missile-death flag, plays the death sound, posts
					// IamDead and records this hazard's deadID.
					GlobelMember.isMissleDead = true;
					other.gameObject.GetComponent<BodhiControl>().PlayDeadAudio();
					NotificationCenter.DefaultCenter.PostNotification(this,"IamDead");
					DeadInfo.SetDeadType(deadID);
						}
				// Runs after a death as well as after a hit absorbed by a ride.
				InvisibleMissile();
			}
        }
    }

	/// <summary>
	/// Spawns a particle effect, disables the collider so no further triggers fire, and hides the
	/// mesh and fire child; the object stays alive until the distance check removes it.
	/// </summary>
	void InvisibleMissile(){
		Instantiate(Resources.Load("ShowPartical"), transform.position + new Vector3(0, 30, -50), transform.rotation);
			gameObject.collider.enabled = false;
		transform.FindChild("fly_bomb-1").renderer.enabled = false;
		transform.FindChild("fireBallBase").gameObject.SetActive(false);
	}

	private bool SuperDead(Collider other)
	{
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
			}else if(bodhiControl.theRunState == bodhiRunState.wave){
				bodhiControl.BodhiJumpOff(0);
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
