/*
 * Sets the solo button sprite to show or hide from UserTempData.isWearInvisibilityCloak, in an
 * English or other variant for the current language. It refreshes at Start, on the
 * ChangeSoloButtonUI notification and on the global language change event, and unsubscribes from
 * that event in OnDestroy.
 */
using UnityEngine;

public class SoloButtonUI : MonoBehaviour {
	
	public UISprite uis;
	// Use this for initialization
	void Start () {
		 NotificationCenter.DefaultCenter.AddObserver(this, "ChangeSoloButtonUI");
		 ChangeSoloButtonUI();
         GlobalManager.instance.globalEventController.LanguageChangeEvent += new GlobalEventController.LanguageChanged(LanguageChangeEvent);
	}
	
	void OnDestroy()
	{	
		// A new delegate instance still removes the handler added in Start, because delegate
		// equality compares target and method.
		GlobalManager.instance.globalEventController.LanguageChangeEvent -= new GlobalEventController.LanguageChanged(LanguageChangeEvent);
	}
	
	public void LanguageChangeEvent()
	{
		ChangeSoloButtonUI();
	}

	
	
	void ChangeSoloButtonUI()
	{
		     if(UserTempData.isWearInvisibilityCloak)
		     {
			             if(GlobalManager.instance.languageController.Name == GlobalConfig.ENGLISH)
			             {
				                    uis.spriteName = "solo_show_en";
			             }
			             else
			             {
				                   uis.spriteName = "solo_show_ch";
			             }
		     }
		     else
		     {
			              if(GlobalManager.instance.languageController.Name == GlobalConfig.ENGLISH)
			              {
				                uis.spriteName = "solo_hide_en";
			              }
			              else
			              {
				               uis.spriteName = "solo_hide_ch";
			              }
		     }
	}
	
	// Update is called once per frame
	void Update () {
	   
	}
}
