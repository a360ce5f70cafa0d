/*
 * Sets up one level button: InitValue picks the number sprite colour, enables or disables
 * clicking, shows stars for the score and stores the level name. LoadLevel later writes that name
 * to GlobelMember.LoadedLevel before loading MainGame3D.
 */
using UnityEngine;

public class InitItem : MonoBehaviour
{
    private string LoadedLevel;

    // Use this for initialization
    void Start () {
    }

    public void InitValue ( int Num, bool isActive, int score, string level ) {

        // Example: Num 3 gives sprite 3_r when active and 3_b when inactive; inactive buttons also
        // have their collider and UIButtonMessage turned off.
        string colorChoice = string.Empty;
        if ( isActive ) {
            colorChoice = "_r";
            GetComponent<UIButtonMessage> ().enabled = true;
            collider.enabled = true;
        } else {
            colorChoice = "_b";
            GetComponent<UIButtonMessage> ().enabled = false;
            collider.enabled = false;
        }

        transform.Find ( "number" ).GetComponent<UISprite> ().spriteName = Num.ToString () + colorChoice;

        // Stars fill left, then right, then middle for scores 1 to 3; any other score leaves the
        // stars as they were.
        switch ( score ) {
            case 0:
                transform.FindChild ( "star_L" ).GetComponent<UISprite> ().enabled = false;
                transform.FindChild ( "star_R" ).GetComponent<UISprite> ().enabled = false;
                transform.FindChild ( "star_M" ).GetComponent<UISprite> ().enabled = false;
                break;
            case 1:
                transform.FindChild ( "star_L" ).GetComponent<UISprite> ().enabled = true;
                transform.FindChild ( "star_R" ).GetComponent<UISprite> ().enabled = false;
                transform.FindChild ( "star_M" ).GetComponent<UISprite> ().enabled = false;
                break;
            case 2:
                transform.FindChild ( "star_L" ).GetComponent<UISprite> ().enabled = true;
                transform.FindChild ( "star_R" ).GetComponent<UISprite> ().enabled = true;
                transform.FindChild ( "star_M" ).GetComponent<UISprite> ().enabled = false;
                break;
            case 3:
                transform.FindChild ( "star_L" ).GetComponent<UISprite> ().enabled = true;
                transform.FindChild ( "star_R" ).GetComponent<UISprite> ().enabled = true;
                transform.FindChild ( "star_M" ).GetComponent<UISprite> ().enabled = true;
                break;
        }

        LoadedLevel = level;
    }

    private void LoadLevel () {
        // This stays null until InitValue has run, and in that case nothing is loaded.
        if ( LoadedLevel != null ) {
            GlobelMember.LoadedLevel = LoadedLevel;
            Application.LoadLevel ( "MainGame3D" );
        }
    }
}
