/*
 * Example: name 01_Shop sets the label to Shop, the object name to 01_Shop and the click handler
 * to sendShop on the main camera; a name without an underscore throws.
 */
using UnityEngine;

public class InitMainMenuButton : MonoBehaviour
{

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

    }

    public void InitMenuValue ( string thename ) {
        transform.GetComponentInChildren<UILabel>().text = thename.Split ( '_' ) [1];
        transform.name = thename;
        transform.GetComponentInChildren<UIButtonMessage>().target = Camera.mainCamera.gameObject;
        transform.GetComponentInChildren<UIButtonMessage>().functionName = "send" + thename.Split ( '_' ) [1];
    }
}
