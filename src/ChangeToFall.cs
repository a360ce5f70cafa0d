/*
 * Forces running players and Mummy objects into a falling state. On trigger, a running player not
 * named Bodhi is left alone when a groundcollider without RockAction lies within 45 units. On
 * collision, a player who is running or jumping up switches to jumpDown.
 */
using UnityEngine;

public class ChangeToFall : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if(other.tag=="Player"){
			if(other.GetComponent<BodhiControl>().theRunState==bodhiRunState.run){
				if(other.name!="Bodhi" && DoNotJumpDown()){
					return;
				}
				other.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.jumpDown);
			}
		}else if(other.name=="Mummy" || other.name=="Mummy(Clone)"){
			other.GetComponent<MummyController>().SetState(MummyState.JUMPDOWN);
		}
	}

	void OnCollisionEnter(Collision other){
		if(other.collider.tag=="Player"){
			if(other.collider.GetComponent<BodhiControl>().theRunState==bodhiRunState.run||other.collider.GetComponent<BodhiControl>().theRunState==bodhiRunState.jumpUp||other.collider.GetComponent<BodhiControl>().theRunState==bodhiRunState.jumpTwoUp){
				other.collider.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.jumpDown);
			}
		}else if(other.collider.name=="Mummy" || other.collider.name=="Mummy(Clone)"){
			other.collider.GetComponent<MummyController>().SetState(MummyState.JUMPDOWN);
		}
	}

	bool DoNotJumpDown(){
		// The 45-unit radius matches the red gizmo sphere drawn in the editor.
		Collider[] nearby = Physics.OverlapSphere(transform.position,45f);
		foreach(Collider co in nearby){
			if(co.CompareTag("groundcollider")){
				if(co.GetComponent<RockAction>()==null){
					return true;
				}
			}
		}
		return false;
	}


	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position,45f);
	}
}
