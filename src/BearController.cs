/*
 * Drives a bear that runs along +x, grabs the object named Bodhi on trigger contact, plays its
 * catch and throw animations and then destroys itself. FixedUpdate dispatches on the current
 * BearState. SetState runs each state's entry actions and records the previous state. On a catch,
 * Bodhi is parented to the bear's hand bone. When the catch animation ends, Bodhi is released
 * under the camera's parent with a throw velocity. The bear is also destroyed once it gets 1500
 * units past its target or on an IamDead notification.
 */
using UnityEngine;
using System.Collections;

public class BearController : MonoBehaviour {
	BearState state;
	BearState lastState;

	GameObject catchObject;
	GameObject catchEffect;
	GameObject flyLightEffect;

	float velocity;
	float maxVelocity = 1200f;
	/// <summary>
	/// Run direction; the rigidbody velocity is the current speed times this unit vector.
	/// </summary>
	Vector3 dircetion = new Vector3(1,0,0);
	float acceleration = 1000.0f;
	float throwVelocity = 1500f;
	
	/*不管爛爛多久都會抓到,限於在房裡,所以做個id 來判斷
	 * Mob_bear其屬物件(Bear跟進入房內的大茶綁定)
	 * */
	public string belongID;//房內id
	// Use this for initialization
	void Start () {
		SetState(BearState.RUN);
		// Default target until a trigger contact replaces it; UpdateRun measures the despawn
		// distance against it.
		catchObject = GameObject.Find("Bodhi");
		
		NotificationCenter.DefaultCenter.AddObserver(this, "IamDead");//NewPlayerController send event
	}
	
	void FixedUpdate () {
		switch(state)
		{
		case BearState.STOP:
			break;
		case BearState.RUN:
			UpdateRun();
			break;
		case BearState.CATCH:
			UpdateCatch();
			break;
		case BearState.THROW:
			UpdateThrow();
			break;
		}
	}
	
	void OnTriggerEnter(Collider c){
		// Only a running bear catches, and only objects named Bodhi.
		if(state == BearState.RUN && c.collider.name == "Bodhi"){
			// In endless mode, a Bodhi whose id differs from belongID is ignored, so each bear
			// only catches the Bodhi it was spawned for.
			if(GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless() && 
				c.GetComponent<NewFingerControl>().info.id != belongID){
				return;
			}
			
			flyLightEffect = Instantiate(Resources.Load("Effect/8/tuowei")
				, c.collider.gameObject.transform.position, Quaternion.identity) as GameObject;
			flyLightEffect.transform.position = c.collider.gameObject.transform.position;
			flyLightEffect.transform.parent = c.collider.gameObject.transform;
			flyLightEffect.transform.localPosition += new Vector3(0, 0, 0.2f);
			catchObject = c.collider.gameObject;
			
			catchObject.GetComponent<BodhiControl>().ResetBodhiRunState();
			
			// Attaches the caught object to the bear_bodhi node at the end of the right-hand bone
			// chain, so it moves with the catch animation. Each FindChild needs these exact child
			// names in the Bear model.
			catchObject.transform.parent = this.transform.FindChild("Bip002").FindChild("Bip002 Pelvis").FindChild("Bip002 Spine").FindChild("Bip002 Spine1").FindChild("Bip002 Neck").FindChild("Bip002 R Clavicle").FindChild("Bip002 R UpperArm").FindChild("Bip002 R Forearm").FindChild("Bip002 R Hand").FindChild("bear_bodhi");
			catchObject.transform.localPosition = new Vector3(-0.00542151f, -0.0743967f, -0.04029748f);
			
			catchObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			
			
			// The state switches before the die check below, so a dying Bodhi is still held and
			// thrown. Only the pause-button hiding, the darkening notification and the catch
			// effect are skipped.
			SetState(BearState.CATCH);
			
			if(c.GetComponent<BodhiControl>().theRunState == bodhiRunState.die){
				return;
			}
			GameObject.Find("Prefab_GamePause").GetComponent<GamePauseControl>().hideBtnPause();
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeToDark");
			
			// The catch effect appears 0.3 seconds later. At 1 second, DestroyCatchEffect removes
			// it and shows the pause button again.
			StartCoroutine(InstantiateEffect(catchObject));
			Invoke("DestroyCatchEffect", 1.0f);
		}
	}
	
	IEnumerator InstantiateEffect(GameObject catchObject){
		yield return new WaitForSeconds(0.3f);
		
		catchEffect = Instantiate(Resources.Load("Effect/7/Beizhua1")
			, catchObject.transform.position, Quaternion.identity) as GameObject;
	}
	
	void DestroyCatchEffect(){
		GameObject.Find("Prefab_GamePause").GetComponent<GamePauseControl>().showBtnPause();
		Destroy(catchEffect);
	}
	
	void UpdateRun(){
		// Speeds up by 1000 per second until capped at 1200; for example, after 0.5 seconds the
		// speed is 500. Once at the cap, the rigidbody velocity is no longer rewritten here.
		if(velocity < maxVelocity){
			velocity += acceleration * Time.fixedDeltaTime;
			if(velocity > maxVelocity){
				velocity = maxVelocity;
			}
			rigidbody.velocity = velocity * dircetion;
		}
		// Removes the bear once it is 1500 units ahead of the target on x.
		if(transform.position.x >= catchObject.transform.position.x + 1500.0f){
			Destroy(this.gameObject);
		}
	}
	
	void UpdateCatch(){
		// Waits for the catch animation to finish before throwing.
		if(!animation.isPlaying){
			//catch Bodhi
			catchObject.transform.parent = GameObject.Find("Main Camera").transform.parent;
			catchObject.rigidbody.velocity = new Vector3(throwVelocity, 0, 0);
			catchObject.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.bear);
			catchObject.transform.localEulerAngles = new Vector3(0, 90, 0);
			catchObject.transform.position = new Vector3(catchObject.transform.position.x, catchObject.transform.position.y, 43.11243f);
			SetState(BearState.THROW);
		}
	}
	
	void UpdateThrow(){
		if(!animation.isPlaying){
			SetState (BearState.DEAD);
		}
	}
	
	/// <summary>
	/// 當被Delete時，可能會有Warning，因為Dictionary 不允許刪除之後，
	/// 在去存取那個物件，而這邊會被呼叫到
	/// </summary>
	/// <param name="newState">Value.</param>
	public void SetState(BearState newState){
		// Entry actions run before the fields are updated, so during them state still holds the
		// old value.
		switch(newState)
		{
		case BearState.STOP:
			animation.Stop();
			rigidbody.velocity = new Vector3(0, 0, 0);
			break;
		case BearState.RUN:
			animation.CrossFade("run");
			velocity = 0;
			break;
		case BearState.CATCH:
			animation.CrossFade("catch");
			rigidbody.velocity = new Vector3(0, 0, 0);
			catchObject.animation.CrossFade("bear_catch");
			catchObject.rigidbody.velocity = new Vector3(0, 0, 0);
			break;
		case BearState.THROW:
			animation.CrossFade("throw");
			rigidbody.velocity = new Vector3(0, 0, 0);
			catchObject.animation.Play("bear_throw");
			break;
		case BearState.DEAD:
			// Destroy takes effect at the end of the frame, so the state assignment below still
			// runs.
			Destroy(this.gameObject);
			break;
		}
		lastState = state;
		state = newState;
	}
	public BearState GetState(){
		return state;
	}
	public BearState GetLastState(){
		return lastState;
	}
	
	/// <summary>
	/// Handler for the IamDead notification registered in Start.
	/// </summary>
	void IamDead(){
		Destroy(this.gameObject);
	}
}
