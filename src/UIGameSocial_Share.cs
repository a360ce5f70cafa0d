/*
 * Fills the share panel. showView picks one of three text pairs for the played mode and formats
 * them with level info for career or run distance otherwise. It also sets the logo and share type
 * from the login type. btnShare later posts the stored text and image URL and closes the popup
 * through gs.
 */
using UnityEngine;
using System.Collections;

public class UIGameSocial_Share : MonoBehaviour {

    public UIGameSocial gs;

    public UISprite logo;

    public UILabel lb_content;
    public UILabel btn_content;

    private string stype = string.Empty;
    private string sharedContent;
    private string content;
    private string _imageUrl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}

    /// <summary>
    /// The displayed text (content) and the posted text (sharedContent) come from paired entries at the
    /// same random index, so the label and the post always tell the same story.
    /// </summary>
    public void showView(string type, GameType gameType)
    {
        int distance = RunDistant.GetRunDistant();
        string roleDistance = distance.ToString();
        btn_content.text = GlobalManager.instance.languageController.GetLanguageByID(24);

        if (gameType == GameType.career)
        {
            string sceneName = getLvName();
            // Level name minus its first character: "p3" gives "3", while getLvName reads the "p";
            // an empty LoadedLevel would make Substring throw.
            string roleIndex = GlobelMember.LoadedLevel.Substring(1, GlobelMember.LoadedLevel.Length - 1);

            int[] shownTextIds = new int[] { 79, 147, 149 };
            int[] sharedTextIds = new int[] { 80, 148, 150 };

            // Random.Range with int bounds excludes the upper bound, so index is 0, 1 or 2 and
            // valid for both arrays.
            int index = Random.Range(0, shownTextIds.Length);

            content = GlobalManager.instance.languageController.GetLanguageByID(shownTextIds[index], new System.Collections.ArrayList() { sceneName, roleIndex });
            sharedContent = GlobalManager.instance.languageController.GetLanguageByID(sharedTextIds[index], new System.Collections.ArrayList() { sceneName, roleIndex });
        }
        else {
            int[] shownTextIds = new int[] { 50, 151, 153 };
            int[] sharedTextIds = new int[] { 51, 152, 154 };
            int index = Random.Range(0,shownTextIds.Length);
            content = GlobalManager.instance.languageController.GetLanguageByID(shownTextIds[index], new System.Collections.ArrayList() { roleDistance });
            sharedContent = GlobalManager.instance.languageController.GetLanguageByID(sharedTextIds[index], new System.Collections.ArrayList() { roleDistance });
        }

        _imageUrl = GlobalManager.instance.languageController.GetLanguageByID(155);

        lb_content.text = content;

        // Any type other than "1" takes the second branch, so stype ends up as either "1" or "2".
        if (type == "1")
        {
            logo.spriteName = "3";

            stype = "1";
        }
        else { 
            logo.spriteName = "4";

            stype = "2";
        }
    }

    /// <summary>
    /// Maps the first letter of LoadedLevel to a localized name; any other letter returns an empty
    /// string.
    /// </summary>
    string getLvName() {
        string roleName = string.Empty;
        string lv = GlobelMember.LoadedLevel;
        if (lv.Substring(0, 1) == "p") { 
            roleName = GlobalManager.instance.languageController.GetLanguageByID(56);
        }
        else if (lv.Substring(0, 1) == "y")
        {
            roleName = GlobalManager.instance.languageController.GetLanguageByID(55);
        }
        else if (lv.Substring(0, 1) == "e")
        {
            roleName = GlobalManager.instance.languageController.GetLanguageByID(57);
        }

        return roleName;
    }
    void btnShare() {
        // Uses the values from the last showView call; if showView never ran, stype is empty and
        // both strings are null.
        xSocialExchange.ShareInfo(stype,sharedContent,_imageUrl);

        gs.hideView();
    }

    
}
