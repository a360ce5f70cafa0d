/*
 * Chooses which sub-panel a social popup shows. showView stores the controller and game type, then
 * shows login when the player has no login type, otherwise the share panel for that type. The
 * login buttons jump straight to sharing with type "1" or "2" and reuse the stored game type.
 * Closing hands control back to the controller.
 */
using UnityEngine;

public class UIGameSocial : MonoBehaviour {

    public UIGameSocial_Login go_login;
    public UIGameSocial_Share go_share;

    /// <summary>
    /// Set by showView; hideView and the login buttons rely on it, so showView must run first.
    /// </summary>
    private GameUIController _gc;
    private GameType _gameType;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showView(GameUIController gc, GameType gameType)
    {
        _gc = gc;
        _gameType = gameType;

        if (xSocialManager.instance.playerController.getLoginType() == string.Empty)
        {
            showLogin();
        }
        else
        {
            showInfo(xSocialManager.instance.playerController.getLoginType(), gameType);
        }
    }

    private void showInfo(string type, GameType gameType)
    {
        go_login.gameObject.SetActive(false);
        go_share.gameObject.SetActive(true);

        go_share.showView(type, gameType);
    }

    private void showLogin()
    {
        go_login.gameObject.SetActive(true);
        go_share.gameObject.SetActive(false);

        go_login.showView();
    }

    public void hideView()
    {
        _gc.event_closeGameSocial();
    }


    void btnLoginWeibo() { 
        showInfo("1", _gameType);
    }

    void btnLoginFacebook() { 
        showInfo("2", _gameType);
    }

    void btnClose() {
        hideView();
    }
}
