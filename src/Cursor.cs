/*
 * Shows a screen-space marker that follows a head bone of the Bodhi object. It stays only in
 * endless mode and only while another Player-tagged object is present. Start hides the marker
 * until CameraFadeEffectOver and registers for notifications that hide, show or remove it. It also
 * starts a three-second check that removes the marker if at most one Player object exists.
 */
using UnityEngine;
using System.Collections;

public class Cursor : MonoBehaviour {

	public GameObject bodhi;
	Transform target;
	
	GameObject camMain;
	Vector3 curPos;
	
	Rect twoK;
	
	void Start () {
	
		CameraFadeEffectStart();
		
		// The marker size is doubled on screens wider than 2000 pixels.
		if(Screen.width > 2000)
			twoK = new Rect(0,0,74,74);
		else
			twoK = new Rect(0,0,37,37);
			
		if(!GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless())
		{
			// Destroy takes effect after this frame, so the rest of Start still runs.
			Destroy(gameObject);
		}

		NotificationCenter.DefaultCenter.AddObserver(this,"Invisible");
		NotificationCenter.DefaultCenter.AddObserver(this,"CheckJustOneGuyInScene");
		NotificationCenter.DefaultCenter.AddObserver(this,"CameraFadeEffectOver");
		NotificationCenter.DefaultCenter.AddObserver(this,"WearInvisibilityCloak");
		NotificationCenter.DefaultCenter.AddObserver(this,"TakeOffInvisibilityCloak");
		
		bodhi = GameObject.Find("Bodhi");
		target = bodhi.transform.FindChild("Bip005").FindChild("Bip005 Pelvis").FindChild("Bip005 Spine").FindChild("Bip005 Spine1")
		.FindChild("Bip005 Neck").FindChild("Bip005 Head").FindChild("feather03").transform;
		StartCoroutine(ToTryFindFriendOrAI());
	}
	
	void Invisible()
	{
		Destroy(gameObject);
	}
	void CameraFadeEffectStart()
	{
		guiTexture.enabled = false;
	}

	void CameraFadeEffectOver()
	{
		guiTexture.enabled = true;
	}
	
	void LateUpdate () {
	
		curPos = Camera.main.WorldToScreenPoint(target.position + new Vector3(5,20,-20));
		// Each frame the marker covers 20% of the remaining gap toward a point 30 px left of and 5
		// px above the projected bone. For example, an x of 100 moving toward 200 becomes 120.
		guiTexture.pixelInset = new Rect(Mathf.Lerp(guiTexture.pixelInset.x,curPos.x - 30,0.2f),Mathf.Lerp(guiTexture.pixelInset.y,curPos.y + 5,0.2f),twoK.width,twoK.height);
	
	}
	System.Collections.IEnumerator ToTryFindFriendOrAI()
	{
		yield return new WaitForSeconds(3);
		if(GameObject.FindGameObjectsWithTag("Player").Length <= 1)
		{
			Destroy(gameObject);
		}
	}
	
	void CheckJustOneGuyInScene()
	{
		if(GlobelMember.playerCountInScene <= 0)
		{
			Destroy(gameObject);
		}
	}
	
	void WearInvisibilityCloak()
	{
		guiTexture.enabled = false;
	}
	
	void TakeOffInvisibilityCloak()
	{
		guiTexture.enabled = true;
	}
}
