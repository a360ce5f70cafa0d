/*
 * Animates the start menu buttons. Start calls show, which slides the three buttons to fixed
 * positions, and hide slides the endless button off to the left.
 */
using UnityEngine;

public class StartMenuView : MonoBehaviour
{
    public GameObject endlessBtn;
    public GameObject careerBtn;
    public GameObject shopBtn;

    void Start()
    {
        show();
    }

    void Update()
    {

    }


    /// <summary>
    /// 挑战
    /// </summary>
    private void OnEndlessBtn()
    {

    }

    /// <summary>
    /// N道关卡
    /// </summary>
    private void OnCenterBtn()
    {

    }

    private void OnShopBtn()
    {

    }

    /// <summary>
    /// 菜单出现
    /// </summary>
    public void show()
    {
        // Durations of 1, 2 and 3 seconds make the buttons arrive one after another, top to
        // bottom, at x 179.
        TweenPosition.Begin(endlessBtn, 1, new Vector3(179, 307, 0));
        TweenPosition.Begin(careerBtn, 2, new Vector3(179, 192, 0));
        TweenPosition.Begin(shopBtn, 3, new Vector3(179, 82, 0));
    }

    /// <summary>
    /// 菜单消失
    /// </summary>
    public void hide()
    {
        // Only the endless button moves, to x -1000 over one second.
        TweenPosition.Begin(endlessBtn, 1, new Vector3(-1000, 0, 0));
    }
}
