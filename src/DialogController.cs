/*
 * Opens the game's pop-up panels by loading a prefab under the given parent and wiring its view
 * component. Most methods add a BoxCollider the size of GlobalConfig.SCREEN_VECTOR3 to the loaded
 * object, so input behind the panel is blocked. The new-hand dialog gets its collider from its own
 * Start instead. Callbacks are handed to the view, which runs them when its button is clicked and
 * then destroys the panel.
 */
using UnityEngine;

public class DialogController
{
    public DialogController()
    {
    }

    /// <summary>
    /// 两个按钮
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="yesFun"></param>
    public void showTwoButtonDialog(string txt, GameObject parent, Vector3 posV3, CallBack yesFun)
    {
        // Passes null as the no callback, so the no button only closes the dialog.
        showTwoButtonDialog(txt, parent, posV3, yesFun, null);
        
    }

    /// <summary>
    /// 加了BoxCollider 组件，不会点击到背景
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="parent"></param>
    /// <param name="posV3"></param>
    /// <param name="yesFun"></param>
    /// <param name="noFun"></param>
    public void showTwoButtonDialog(string txt,GameObject parent, Vector3 posV3,CallBack yesFun,CallBack noFun)
    {
        GameObject dialogTwoButtonObj = AlnotixTools.loadPrefab("alnotix/dialog/Prefab_Dialog_TwoButton", parent,posV3);
        BoxCollider bc = dialogTwoButtonObj.AddComponent<BoxCollider>();
        bc.size = GlobalConfig.SCREEN_VECTOR3;

        DialogTwoButtonView dialogTwoView = dialogTwoButtonObj.GetComponent<DialogTwoButtonView>();
        dialogTwoView.refreshView(txt, yesFun, noFun);
    }


    /// <summary>
    /// 一个按钮
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="yesFun"></param>
    public void showOneButtonDialog(string txt,GameObject parent, Vector3 posV3, CallBack yesFun)
    {
        GameObject dialogOneButtonObj = AlnotixTools.loadPrefab("alnotix/dialog/Prefab_Dialog_OneButton", parent, posV3);
        BoxCollider bc = dialogOneButtonObj.AddComponent<BoxCollider>();
        bc.size = GlobalConfig.SCREEN_VECTOR3;
        DialogOneButtonView dialogOneView = dialogOneButtonObj.GetComponent<DialogOneButtonView>();
        dialogOneView.refreshView(txt, yesFun);
    }


    public void showHomeSetting(GameObject parent)
    {
        // The settings, daily login and new-hand panels sit at z -200 in the parent's space, while
        // the dialogs use the caller's position.
        GameObject obj = AlnotixTools.loadPrefab("alnotix/setting/Prefab_HomeSetting", parent, new Vector3(0, 0, -200));
        BoxCollider bc = obj.AddComponent<BoxCollider>();
        bc.size = GlobalConfig.SCREEN_VECTOR3;
    }

    public void showGameSetting(GameObject parent, CallBack callback)
    {
        GameObject obj = AlnotixTools.loadPrefab("alnotix/setting/Prefab_GameSetting", parent, new Vector3(0, 0, -200));
        BoxCollider bc = obj.AddComponent<BoxCollider>();
        bc.size = GlobalConfig.SCREEN_VECTOR3;
        GameSettingView gsView = obj.GetComponent<GameSettingView>();
        // The callback is stored, not run; GameSettingView runs it at the end of its close method.
        gsView.addCallback(callback);
    }

    public void showDailyLogin(GameObject parent)
    {
        GameObject obj = AlnotixTools.loadPrefab("alnotix/dailyLogin/Prefab_DailyLogin", parent, new Vector3(0, 0, -200));
        BoxCollider bc = obj.AddComponent<BoxCollider>();
        bc.size = GlobalConfig.SCREEN_VECTOR3;
    }


    /// <summary>
    /// 第一次玩的时候自动弹出来
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="callback"></param>
    public void showNewHand(GameObject parent,CallBack callback)
    {
        // No collider is added here, because NewHandDialogView adds a full-screen one in its own
        // Start.
        GameObject obj = AlnotixTools.loadPrefab("alnotix/dialog/Prefab_NewHand_Dialog",parent,new Vector3(0,0,-200));
        NewHandDialogView nhdv = obj.GetComponent<NewHandDialogView>();
        nhdv.addCallback(callback);
    }
}
