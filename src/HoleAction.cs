/*
 * Drives a hole that ends a level, measured against the object named Bodhi: once the hole is
 * within 600 units ahead in x it plays its open animation, and within 476 it sets
 * BodhiControl.isComeHole once. When a non-AI player enters the trigger, Bodhi switches to the
 * hole state and an InActiveAI notification is posted. After that, a fall to y -90 or below sets
 * the level to c0 and loads MainGame3D.
 */
using UnityEngine;

public class HoleAction : MonoBehaviour
{
    private GameObject player;
    private bool isOpen = false;
    private bool isEnter = false;
    private bool isComeHole = false;
    private float dDistant = 476f;

    void Start () {
        player = GameObject.Find ( "Bodhi" );
    }

    void FixedUpdate () {
        if(transform.position.x-player.transform.position.x<=dDistant && !isComeHole){
            isComeHole=true;
            player.GetComponent<BodhiControl>().isComeHole=true;
        }

        if ( isOpen ) {
            if ( isEnter ) {

                if ( player.transform.position.y <= -90f ) {
                    GlobelMember.LoadedLevel = "c0";
                    GameObject.Find ( "MainGameControl" ).GetComponent<MainGameControl> ().changeScense ( string.Empty );
                    Application.LoadLevel ( "MainGame3D" );
                }
            }
        } else {
            if ( transform.position.x - player.transform.position.x <= 600f ) {
                isOpen = true;
                animation.Play ( "open" );
            }
        }
    }

    void OnTriggerEnter ( Collider c ) {
        if ( c.gameObject == player ) {
            if(c.GetComponent<NewFingerControl>().isAI) return;
            isEnter = true;
            player.GetComponent<BodhiControl> ().BodhiChangeState ( bodhiRunState.hole );
            NotificationCenter.DefaultCenter.PostNotification ( this, "InActiveAI" );
        }
    }

}
