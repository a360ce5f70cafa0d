/*
 * Shows the first-play hint over the whole screen. Start stretches the backdrop and adds a
 * screen-sized collider to block input behind it. onNewHand runs the callback stored by
 * addCallback and then destroys the hint.
 */
using UnityEngine;

public class NewHandDialogView : MonoBehaviour
{
    public UISprite bg;

    public UISprite hand;

    private CallBack _callback;
    // Use this for initialization
    void Start()
    {
        bg.transform.localScale = GlobalConfig.SCREEN_VECTOR3;
        BoxCollider bc = gameObject.AddComponent<BoxCollider>();
        bc.size = GlobalConfig.SCREEN_VECTOR3;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void onNewHand()
    {
        Debug.Log("123");
        if (_callback != null)
        {
            _callback();
        }
        NGUITools.Destroy(gameObject);
    }
    public void addCallback(CallBack callback)
    {
        _callback = callback;
    }
}
