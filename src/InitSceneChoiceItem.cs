/*
 * A scene picker entry whose icon sprite name doubles as its scene key: InitItem sets that name,
 * and LoadScene maps it to a world letter for AddLevelItem and then highlights this entry among
 * its siblings.
 */
using UnityEngine;

public class InitSceneChoiceItem : MonoBehaviour
{

    // Use this for initialization
    void Start () {

    }

    public void InitItem ( string name ) {
        GameObject icon = transform.FindChild ( "icon" ).gameObject;
        if ( icon != null ) {
            icon.GetComponent<UISprite> ().spriteName = name;
        }
    }

    public void LoadScene () {
        Vector3 normalScale = new Vector3 ( 50, 50, 1 );
        Vector3 bigScale = new Vector3 ( 80, 80, 1 );
        // Desert, Easter, Paris and GreatWall map to y, e, p and g; any other sprite name switches
        // nothing but still updates the highlight.
        switch ( transform.FindChild ( "icon" ).gameObject.GetComponent<UISprite> ().spriteName ) {
            case "Desert":
                GameObject.Find ( "levelChoice" ).GetComponent<AddLevelItem> ().SwitchToScene ( "y" );
                break;

            case "Easter":
                GameObject.Find ( "levelChoice" ).GetComponent<AddLevelItem> ().SwitchToScene ( "e" );
                break;

            case "Paris":
                GameObject.Find ( "levelChoice" ).GetComponent<AddLevelItem> ().SwitchToScene ( "p" );
                break;

            case "GreatWall":
                GameObject.Find ( "levelChoice" ).GetComponent<AddLevelItem> ().SwitchToScene ( "g" );
                break;
        }

        // Walks the siblings from last to first, scaling this entry to 80 and every other one to
        // 50.
        int k = transform.parent.GetChildCount ();
        while ( ( k = k - 1 ) >= 0 ) {
            if ( transform.parent.GetChild ( k ) == transform ) {
                transform.localScale = bigScale;
            } else {
                transform.parent.GetChild ( k ).localScale = normalScale;
            }
        }
    }
}
