/*
 * Removes a spawned effect after its lifetime or on IamDead; the force field also goes on
 * DestroyForceField. It keeps the force field placed relative to its parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyEffect : MonoBehaviour {

	public float effectLifeTime = 10;
	private GameObject bodhi;
	

	// Use this for initialization
	void Start () {
		// Clone names take their lifetime from shop items 1 and 2, and any other effect keeps
		// effectLifeTime.
		switch(transform.name)
		{
		case "forceFieldBase2(Clone)":
			effectLifeTime = GlobalManager.instance.shopController.GetShopModeByShopId(1).currAtt;
			break;
		case "tuowei_Final(Clone)":
			effectLifeTime = GlobalManager.instance.shopController.GetShopModeByShopId(2).currAtt;
			gameObject.AddComponent<InvisibilityCloak>();
			break;
		}
		
		Invoke("DestroyTheEffect",effectLifeTime);
		
		NotificationCenter.DefaultCenter.AddObserver(this,"IamDead");
		NotificationCenter.DefaultCenter.AddObserver(this,"DestroyForceField");
		bodhi = GameObject.FindGameObjectWithTag("Player");
	}
	
	void IamDead()
	{
		Destroy(gameObject);
	}
	
	void DestroyTheEffect()
	{
		Destroy(gameObject);
	}
	void DestroyForceField()
	{
		if(transform.name == "forceFieldBase2(Clone)")
		{
			Destroy(gameObject);
		}
	}
	
	void LateUpdate()
	{
		if(transform.name == "forceFieldBase2(Clone)")
		{
			// In bear state the field sits near its parent's local origin. Otherwise it sits 35
			// units above the parent in world space, so it needs a parent.
			if(bodhi != null && bodhi.GetComponent<BodhiControl>().theRunState == bodhiRunState.bear)
			{
				transform.localPosition = new Vector3(0,0,0.1f);
			}
			else
			{
				transform.position = transform.parent.position + new Vector3(0,35,0);
			}
		}
		
	}
}
