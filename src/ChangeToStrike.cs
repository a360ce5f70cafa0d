/*
 * Obstacle on a pier that knocks back a player who runs into it on foot. It plays a crash sound,
 * sets xSpeed to -300, plays strike on the object named Bodhi, changes the cactus face texture on
 * its parent and plays the parent's animation. The parent's name decides which child holds the
 * cactus and which texture row is used. The Easter pier steps through three faces in a coroutine,
 * while Paris and Pyramid show one face for faceTime seconds. ChangeBackFace restores each pier's
 * idle face, also at Start. On a solid collision, a player in any state gets xSpeed -300 and
 * jumpDown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeToStrike : MonoBehaviour {
	AudioSource obstacleAudio;
	public float faceTime=0.6f;

	// Use this for initialization
	void Start () {
		obstacleAudio = gameObject.AddComponent<AudioSource>();     //添加Audio component
		obstacleAudio.clip = Resources.Load("Audio/SoundEffect/stonecrash") as AudioClip; //读取资料中的AudioClip
		obstacleAudio.playOnAwake = false;

		// Resetting here makes each pier start on its idle face, since the three piers use
		// different offsets.
		ChangeBackFace();
		
	
	}


	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			BodhiControl bc = other.GetComponent<BodhiControl>();
			// Riders pass through the trigger with no sound, knockback or face change.
			if(bc.theRunState==bodhiRunState.skateboard||bc.theRunState==bodhiRunState.motorcycle||bc.theRunState==bodhiRunState.ostrich||bc.theRunState==bodhiRunState.rabbit){return;}
			// Volume is read from player settings on every hit, so changes take effect at once.
			if(obstacleAudio){obstacleAudio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();obstacleAudio.Play();}
			bc.xSpeed = -300f;
			if(other.name=="Bodhi"){
				other.animation.Play("strike");
			}

			// Parents with other names skip the face change but still play their animation.
			switch(transform.parent.name){
			case "EasterPier_New":
				transform.parent.transform.FindChild("Object127").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0.25f,0);
				StartCoroutine(EasterFaceChange());
				break;
			case "ParisPier_New":
				transform.parent.transform.FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0.25f,0.33f);
				Invoke("ChangeBackFace",faceTime);
				break;
			case "PyramidPier_New":
				transform.parent.transform.FindChild("Object57").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0.25f,0.66f);
				Invoke("ChangeBackFace",faceTime);
				break;
			}
			transform.parent.gameObject.animation.Play();
		}
	}

	IEnumerator EasterFaceChange(){
		// Walks the Easter face through offsets 0.245, 0.49 and 0.73 over 0.7 seconds, then
		// restores the idle face.
		transform.parent.transform.FindChild("Object127").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0.245f,0);
		yield return new WaitForSeconds(0.2f);
		transform.parent.transform.FindChild("Object127").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0.49f,0);
		yield return new WaitForSeconds(0.2f);
		transform.parent.transform.FindChild("Object127").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0.73f,0);
		yield return new WaitForSeconds(0.3f);

		
		ChangeBackFace();
	}

	void ChangeBackFace(){
		switch(transform.parent.name){
		case "EasterPier_New":
			transform.parent.transform.FindChild("Object127").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0,0);
			break;
		case "ParisPier_New":
			transform.parent.transform.FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0,0.33f);
			break;
		case "PyramidPier_New":
			transform.parent.transform.FindChild("Object57").FindChild("Cactus_01").renderer.material.mainTextureOffset = new Vector2(0,0.66f);
			break;
		}
	}
	
	void OnCollisionEnter(Collision other){
		if(other.collider.tag=="Player"){
			BodhiControl bc = other.gameObject.GetComponent<BodhiControl>();
			// For riders, the BodhiControl on the root object receives the knockback; on foot, the
			// collider's own one does.
			if(bc.theRunState==bodhiRunState.motorcycle||bc.theRunState==bodhiRunState.skateboard||bc.theRunState==bodhiRunState.rabbit||bc.theRunState==bodhiRunState.ostrich){
				other.transform.root.GetComponent<BodhiControl>().xSpeed =-300f;
				other.transform.root.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.jumpDown);
			}else{
				other.collider.GetComponent<BodhiControl>().xSpeed =-300f;
				bc.BodhiChangeState(bodhiRunState.jumpDown);
			}
		}
	}
}
