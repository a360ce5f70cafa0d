/*
 * Drives the solo toggle in endless mode. DoSoloAction flips UserTempData.isWearInvisibilityCloak,
 * posts WearInvisibilityCloak or TakeOffInvisibilityCloak for InvisibilityCloak, and posts
 * ChangeSoloButtonUI for SoloButtonUI. The Panel/Button child starts hidden until
 * CameraFadeEffectOver, hides on pause, on the save-me prompt and on HideSoloButton, and shows on
 * resume, revive and ShowSoloButton. GameOver destroys the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoloController : MonoBehaviour {
	
	private bool isAIHide;
	
	private bool isLock;
	
	private List<GameObject> aiList = new List<GameObject>();
	
	
	// Use this for initialization
	void Start () {
		CameraFadeEffectStart();
		// Outside endless mode the whole object is destroyed, which Unity carries out after the
		// current update.
		if(!GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless())
		{
			Destroy(this.gameObject);
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "DoSoloAction");
		NotificationCenter.DefaultCenter.AddObserver(this, "GameOver");
		NotificationCenter.DefaultCenter.AddObserver(this, "event_showGameSaveMe");
		NotificationCenter.DefaultCenter.AddObserver(this, "ReliveBodhi");
		NotificationCenter.DefaultCenter.AddObserver(this, "GamePause");
		NotificationCenter.DefaultCenter.AddObserver(this, "GameResume");
        NotificationCenter.DefaultCenter.AddObserver(this, "HideSoloButton");
		NotificationCenter.DefaultCenter.AddObserver(this, "ShowSoloButton");
        NotificationCenter.DefaultCenter.AddObserver(this, "CameraFadeEffectOver");
	}
	
	void event_showGameSaveMe()
	{
		 transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(false);
	}
	
	void GamePause()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(false);
	}
	
	void HideSoloButton()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(false);
	}

	void CameraFadeEffectStart()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(false);
	}
	
	void ReliveBodhi()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(true);
	}
	
	void GameResume()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(true);
	}
	
	void ShowSoloButton()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(true);
	}
	
	void CameraFadeEffectOver()
	{
		transform.FindChild("Panel").FindChild("Button").gameObject.SetActive(true);
	}
	
	void ToFindPlayer()
	{
	    // Appends every Player-tagged object whose NewFingerControl is AI to aiList, without
	    // checking what is already there.
	    GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject obj in objs)
		{
			if(obj.GetComponent<NewFingerControl>().isAI)
			{
				Debug.Log("Add" + Time.time);
				aiList.Add(obj);
			}
		}
	}
	
	void GameOver()
	{
		Destroy(this.gameObject);
	}
	
	void DoSoloAction()
	{
		// A press within 0.5 s of an accepted one does nothing, so a double tap can't wear and
		// then take off the cloak at once.
		if(isLock)
		{
			return ;
		}
		isLock = true;
		StartCoroutine(UnLockSolo(0.5f));
		// The flag changes before posting, so observers that read it, such as SoloButtonUI, see
		// the new state.
		if(UserTempData.isWearInvisibilityCloak)
		{
			UserTempData.isWearInvisibilityCloak = false;
			NotificationCenter.DefaultCenter.PostNotification(this, "TakeOffInvisibilityCloak");
		}
		else
		{
			UserTempData.isWearInvisibilityCloak = true;
			NotificationCenter.DefaultCenter.PostNotification(this, "WearInvisibilityCloak");
		}
		NotificationCenter.DefaultCenter.PostNotification(this,"ChangeSoloButtonUI");		
	}
	
	
	IEnumerator UnLockSolo(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		isLock = false;
	}
	
	void DeletePointerFromAIList(string userID)
	{
		int i = 0;
		// The index advances only when nothing was removed, since RemoveAt shifts the next entry
		// into position i.
		while(i < aiList.Count)
		{	 
			if(UserTempData.IsPlayerDead(aiList[i].GetComponent<NewFingerControl>().info.id))
				{			
					        aiList.RemoveAt(i);
				}
			else
			    {
				          i++;
			    }
		}
		
	}
	
	void ShowAIInPlay()
	{
		// For each listed AI, turns off the suit renderers named in info.suit, the line renderers
		// on Bip005 and on the root, and its NPC script. HideAIInPlay turns them back on.
		for(int k = 0 ; k < aiList.Count ; k ++)
		{
		   foreach(string item in aiList[k].GetComponent<NewFingerControl>().info.suit )
		   {	
			   GameObject tempObj = aiList[k].transform.FindChild(item).gameObject;
			   tempObj.GetComponent<SkinnedMeshRenderer>().enabled = false;
		   }
		   aiList[k].transform.FindChild ("Bip005").GetComponent<LineRenderer>().enabled = false;
		   aiList[k].GetComponent<LineRenderer>().enabled = false;
		   aiList[k].GetComponent<NPC>().enabled  = false;
		}
	}
	
	void HideAIInPlay()
	{
		for(int k =  0 ; k < aiList.Count ; k ++)
		{
		   foreach(string item in aiList[k].GetComponent<NewFingerControl>().info.suit )
		   {	
			   GameObject tempObj = aiList[k].transform.FindChild(item).gameObject;
			   tempObj.GetComponent<SkinnedMeshRenderer>().enabled = true;
		   }
		   aiList[k].transform.FindChild ("Bip005").GetComponent<LineRenderer>().enabled = true;
		   aiList[k].GetComponent<LineRenderer>().enabled = true;
		   aiList[k].GetComponent<NPC>().enabled  = true;
		}
	}
}
