/*
 * Swing hand that catches the runner Bodhi once and carries it. On trigger it switches Bodhi to
 * the wave state, starts the arm's traction animation and a looping swing sound, and sets
 * movingToTarget to 1. FixedUpdate then pulls Bodhi toward the hand until traction ends, and after
 * that parents Bodhi to the hand and runs its wave animation in step with the arm's. Any IamDead
 * notification stops the sound and the arm animation.
 */
using UnityEngine;

public class touchAndWave : MonoBehaviour {
	private GameObject bodhi;
	private GameObject arm;
	private GameObject hand;
	
	//the step bodhi go up and catch coin
	private int movingToTarget ;
	
	public bool hasCatch;
	public string belongID;
	
	private GameObject myBodhi;

	private AudioSource swingAudio;

	void Start () {
		if(transform.parent.FindChild("Props hand")!= null){
			// While idle the hand waves slowly at 0.2; a catch raises this to 0.8.
			transform.parent.FindChild("Props hand").animation["wave"].speed=0.2f;
		}
		arm=transform.parent.FindChild("Props hand_arm").gameObject;
		// Walks a fixed child path, so a prop with a different hierarchy throws a
		// NullReferenceException here.
		hand = arm.transform.FindChild("1").FindChild("2").FindChild("3").FindChild("4").FindChild("arm_hand").FindChild("hand_bodhi").FindChild("bodhi_hand").gameObject;
		hasCatch = false;
		
		swingAudio = gameObject.AddComponent<AudioSource>();
		swingAudio.clip = Resources.Load("Audio/SoundEffect/swing") as AudioClip;
		swingAudio.playOnAwake = false;
		swingAudio.loop = true;

		// Subscribes to the IamDead notification that hazards such as missileAction post when the
		// player dies.
		NotificationCenter.DefaultCenter.AddObserver (this, "IamDead");
	}

	void OnTriggerEnter (Collider other) {
		// hasCatch ensures the hand grabs only once.
		if (other.name == "Bodhi" && !hasCatch) {
			if(GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless ()){
				// In endless mode only the runner whose info id equals belongID is caught.
				if(other.GetComponent<NewFingerControl>().info.id !=  belongID){
					return;
				}
			}
			hasCatch = true;
			
			this.arm= transform.parent.FindChild("Props hand_arm").gameObject;
			if(transform.parent.FindChild("Props hand") != null) transform.parent.FindChild("Props hand").animation["wave"].speed=0.8f;
			other.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.wave);
			bodhi = other.gameObject;
			
			bodhi.animation.Play("wave_up");
			
			arm.animation.Play("traction");
			arm.animation["traction"].speed = 0.33f;
			
			arm.transform.localPosition = new Vector3(0, -38, -5);
			arm.transform.localScale = new Vector3(40, 40, 40);
			
			movingToTarget = 1;
			swingAudio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
			swingAudio.Play();
		}
	}

	void FixedUpdate () {		
		if (movingToTarget == 1) {
			// Each step closes a fraction fixedDeltaTime times 10 of the remaining gap, e.g. 20
			// percent at 0.02, toward a point offset from the hand.
			bodhi.transform.position = Vector3.Lerp(bodhi.transform.position, hand.transform.position + new Vector3(40, -80, -10), Time.fixedDeltaTime* 10);
			if (!arm.animation.isPlaying) {
				// Once traction finishes, Bodhi is attached to the hand and both wave animations
				// start at time 0.7 with speed 0.8.
				movingToTarget = 2;
				arm.animation.Play("wave");
				arm.animation["wave"].speed = 0.8f;
				arm.animation["wave"].time = 0.7f;
				
				bodhi.transform.parent = hand.transform;
				bodhi.transform.localPosition = Vector3.zero;
				bodhi.transform.localEulerAngles = new Vector3(0, 270, 330);
				
				bodhi.animation.Play("wave");
				// Copying the arm's speed and time keeps Bodhi's body in step with the swinging
				// arm.
				bodhi.animation["wave"].speed = arm.animation["wave"].speed;
				bodhi.animation["wave"].time = arm.animation["wave"].time;
			}
		}
		if(hasCatch){
			// In the NewPlayerManual scene the loop sound stops once Bodhi is more than 400 units
			// past the hand on x.
			if(Application.loadedLevelName == "NewPlayerManual"){
				if(bodhi.transform.position.x - transform.position.x > 400){
					if(swingAudio.isPlaying){
						swingAudio.Stop();
					}
				}
			}
		}
	}

	void IamDead(){
		swingAudio.Stop();
		arm.animation.Stop();
	}
}
