using UnityEngine;

/// <summary>
/// Login panel of the social screen; its text is set once in Start, and showView changes nothing.
/// </summary>
public class UIGameSocial_Login : MonoBehaviour {

    public UIGameSocial gs;
    public UILabel lb_content;

    // Use this for initialization
    void Start () {
        // Text entry 58 is read only once, so a later language change does not refresh this label.
        string txt = GlobalManager.instance.languageController.GetLanguageByID(58);
        lb_content.text = txt;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showView()
    {
        
    }
}
