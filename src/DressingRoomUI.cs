using UnityEngine;

/// <summary>
/// 换装界面的UI管理
/// </summary>
public class DressingRoomUI : MonoBehaviour {
    /// <summary>
    /// Occupies the head button list.
    /// </summary>
    public GameObject headButtonList;//头部按钮列表

    /// <summary>
    /// Occupies the body button list.
    /// </summary>
    public GameObject bodyButtonList;//身体部分按钮列表

    /// <summary>
    /// Relies on an object named "Camera" carrying GameStartMenuControl in the scene.
    /// </summary>
    public void OnButtonBackClick()//返回按钮回调
    {
        GameObject.Find("Camera").GetComponent<GameStartMenuControl>().backEvent();
    }

    /// <summary>
    /// 头部按钮按下回调函数
    /// Raises the button head click event.
    /// </summary>
    public void OnButtonHeadClick()
    {
        // The head and body lists are exclusive; exactly one is shown after either tab is pressed.
        headButtonList.SetActive(true);
        bodyButtonList.SetActive(false);
    }
    /// <summary>
    /// 身体按钮按下回调函数
    /// Raises the button body click event.
    /// </summary>
    public void OnButtonBodyClick()
    {
        headButtonList.SetActive(false);
        bodyButtonList.SetActive(true);
    }

    public void OnButtonBuyClick()
    {
    }

    public void OnButtonMoneyClick()
    {
    }
}
