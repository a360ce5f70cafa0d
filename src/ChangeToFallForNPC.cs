/*
 * Sets an object named Mummy or Mummy(Clone) to JUMPDOWN when it enters this trigger or hits this
 * collider.
 */
using UnityEngine;

public class ChangeToFallForNPC : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if(other.name=="Mummy" || other.name=="Mummy(Clone)"){
			other.GetComponent<MummyController>().SetState(MummyState.JUMPDOWN);
		}
	}

	void OnCollisionEnter(Collision other){
		if(other.collider.name=="Mummy" || other.collider.name=="Mummy(Clone)"){
			other.collider.GetComponent<MummyController>().SetState(MummyState.JUMPDOWN);
		}
	}
}
