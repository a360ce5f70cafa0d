/*
 * Drives the main menu by moving the main camera between anchor objects and switching menu panels
 * on and off. Each send method first checks that input is allowed. It then sets theType and shows
 * or hides the button group, level view, settings, dressing room and shop. Every frame, Update
 * eases the camera toward the anchor that theType selects. Several steps are delayed through
 * Invoke by method name, so the back panel, level view and shop appear some time after the camera
 * starts moving.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    public GameObject chuansong_P;

    public GameObject show_P;

    public GameObject cloth_P;

    public GameObject career_P;

    public GameObject career_P_sky;

    public GameObject cloth_P_shop;

    public GameObject dressingRoom;

    public GameObject go_UIShop;

    /// <summary>
    /// When false, every send method does nothing; only changeCanBeControl changes it.
    /// </summary>
    private bool canBeTouch = true;

    private Camera mainC;

    /// <summary>
    /// Picks the camera anchor in Update: 1 chuansong_P, 2 career_P_sky, 3 show_P, 4 cloth_P_shop,
    /// 5 cloth_P. Any other value leaves the camera where it is.
    /// </summary>
    public int theType;

    public GameObject go_level;

    public GameObject go_setting;

    public void changeCanBeControl(bool isOK)
    {
        this.canBeTouch = isOK;
        // Besides setting the flag, this turns the scale effect of every button under
        // "Main_Button" on or off, so locked buttons also stop reacting visually.
        UIButtonScale[] buttonScales = GameObject.Find(
            "Main_Button").GetComponentsInChildren<UIButtonScale>();
        for (int i = 0; i < buttonScales.Length; i++)
        {
            buttonScales[i].enabled = isOK;
        }
    }

    private void hideShop()
    {
        this.go_UIShop.GetComponent<GameShopUIManage>().hide();
    }

    /// <summary>
    /// Returns to the main button view. Unlike the send methods, it ignores canBeTouch.
    /// </summary>
    public void MoveBack()
    {
        GameObject.Find("Main_Button").GetComponent<MainMenuButton>().buttonsShow();
        GameObject.Find("Back").GetComponent<UIPanel>().enabled = false;
        this.theType = 1;
        this.go_setting.SetActive(true);
        this.go_level.SetActive(false);
        this.hideShop();
    }

    private void sendENDLESS()
    {
        if (this.canBeTouch)
        {
            Application.LoadLevel("MainGame3D");
        }
    }

    private void sendREPLAY()
    {
        if (this.canBeTouch)
        {
            this.theType = 3;
            GameObject.Find("Main_Button").GetComponent<MainMenuButton>().buttonsHide();
            this.go_level.SetActive(false);
            this.showBack();
        }
    }

    public void sendCAREER()
    {
        if (this.canBeTouch)
        {
            this.theType = 2;
            GameObject.Find("Main_Button").GetComponent<MainMenuButton>().buttonsHide();
            // The level view opens 0.6 s later. Invoke finds the method by its name, so renaming
            // showLevel silently breaks this step.
            base.Invoke("showLevel", 0.6f);
        }
    }

    public void sendClothRoom()
    {
        if (this.canBeTouch)
        {
            this.theType = 5;
            this.go_level.SetActive(false);
            GameObject.Find("Back").GetComponent<UIPanel>().enabled = false;
            this.dressingRoom.SetActive(true);
            this.hideShop();
        }
    }

    public void sendClothRoomBack()
    {
        if (this.canBeTouch)
        {
            // Goes back from the dressing room to the shop anchor (4). The shop is shown at once,
            // not after the 0.7 s delay that sendSHOP uses.
            this.theType = 4;
            this.showBack();
            this.go_level.SetActive(false);
            this.showShop();
            this.dressingRoom.SetActive(false);
        }
    }

    public void sendSHOP()
    {
        if (this.canBeTouch)
        {
            this.theType = 4;
            GameObject.Find("Main_Button").GetComponent<MainMenuButton>().buttonsHide();
            this.showBack();
            this.go_level.SetActive(false);
            this.dressingRoom.SetActive(false);
            base.Invoke("showShop", 0.7f);
        }
    }

    private void showBack()
    {
        // The back panel is enabled one second after the call.
        base.Invoke("showbtn", 1f);
    }

    private void showbtn()
    {
        GameObject.Find("Back").GetComponent<UIPanel>().enabled = true;
    }

    private void showLevel()
    {
        this.go_level.SetActive(true);
        this.go_setting.SetActive(false);
        this.showBack();
    }

    private void showShop()
    {
        this.go_UIShop.GetComponent<GameShopUIManage>().show();
    }

    private void Start()
    {
        this.mainC = Camera.mainCamera;
        this.mainC.transform.position = this.chuansong_P.transform.position;
        this.mainC.transform.localRotation = this.chuansong_P.transform.localRotation;
        GameObject.Find("Back").GetComponent<UIPanel>().enabled = false;
        // After a win, the menu opens on the career anchor: theType 2 is set on the MenuControl of
        // the object named "Camera", and this object is placed at career_P_sky.
        if (GlobelMember.IsWin)
        {
            GameObject.Find("Camera").GetComponent<MenuControl>().theType = 2;
            this.showBack();
            base.transform.position = this.career_P_sky.transform.position;
        }
    }

    private void Update()
    {
        switch (this.theType)
        {
            case 1:
                // The camera is placed a fraction deltaTime*3 of the way from this object's
                // transform toward the anchor; at deltaTime 0.02 that is 6%. The blend starts from
                // this object's transform, not the camera's, so the easing builds up from frame to
                // frame only when this component is on the main camera itself.
                this.mainC.transform.position = Vector3.Lerp(base.transform.position,
                    this.chuansong_P.transform.position, Time.deltaTime * 3f);
                this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation,
                    this.chuansong_P.transform.rotation, Time.deltaTime * 3f);
                break;
            case 2:
                this.mainC.transform.position = Vector3.Lerp(base.transform.position,
                    this.career_P_sky.transform.position, Time.deltaTime * 3f);
                this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation,
                    this.career_P_sky.transform.rotation, Time.deltaTime * 3f);
                break;
            case 3:
                this.mainC.transform.position = Vector3.Lerp(base.transform.position,
                    this.show_P.transform.position, Time.deltaTime * 3f);
                this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation,
                    this.show_P.transform.rotation, Time.deltaTime * 3f);
                break;
            case 4:
                this.mainC.transform.position = Vector3.Lerp(base.transform.position, 
                    this.cloth_P_shop.transform.position, Time.deltaTime * 3f);
                this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation,
                    this.cloth_P_shop.transform.rotation, Time.deltaTime * 3f);
                break;
            case 5:
                this.mainC.transform.position = Vector3.Lerp(base.transform.position,
                    this.cloth_P.transform.position, Time.deltaTime * 3f);
                this.mainC.transform.rotation = Quaternion.Lerp(base.transform.rotation,
                    this.cloth_P.transform.rotation, Time.deltaTime * 3f);
                break;
            default:
                break;
        }
    }
}
