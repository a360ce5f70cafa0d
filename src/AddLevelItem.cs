/*
 * Builds six level items under a UIGrid and switches their input on and off together.
 * SwitchToScene rewrites each item's number, unlock flag, mark and scene name for one of four
 * scene groups. Start creates the items with input off. After a win it puts the menu camera in
 * mode 2 and enables the Back and Menu_Sprite controls; otherwise it calls MenuControl.MoveBack.
 * LevelItemShow returns early if Start has not yet filled theitems.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddLevelItem : MonoBehaviour
{

    public GameObject bg;//加载模版
    /// <summary>
    /// Filled by Start in build order, so SwitchToScene numbers the items 1 to 6 in the same order.
    /// </summary>
    private List<GameObject> theitems;
    void Start()
    {
        theitems = new List<GameObject>();
        for (int i = 1;i<7; i++)
        {
            //加载prefab
            GameObject item = (GameObject)GameObject.Instantiate(bg);
            //初始化 每个关卡等级显示 （模版 关卡ID，是否锁住，加载数字，场景名称）
            if (i==1)
                item.GetComponent<InitItem>().InitValue(i, true, 0, "y1");
            else if (i==2)
                item.GetComponent<InitItem>().InitValue(i, false, 0, "y2");
            else if (i == 3)
                item.GetComponent<InitItem>().InitValue(i, false, 0, "y3");
            else if (i == 4)
                item.GetComponent<InitItem>().InitValue(i, false, 0, "y4");
            else if (i == 5)
                item.GetComponent<InitItem>().InitValue(i, false, 0, "y5");
            else if (i == 6)
                item.GetComponent<InitItem>().InitValue(i, false, 0, "y6");

            //加载的Item添加到Grid里
            item.transform.parent = this.transform;
            //让每个item停止操作
            item.GetComponent<UIPanel>().enabled = false;
            item.GetComponent<UIButtonMessage>().enabled = false;
            item.collider.enabled = false;
            //GridTable 添加item 表来简化操作
            theitems.Add(item);
        }
        // Asks the grid to lay out the newly parented items on its next update.
        GetComponent<UIGrid>().repositionNow = true;

        //如果偶赢了
        if (GlobelMember.IsWin)
        {
            //切换成可以选关卡的场景
            GameObject.Find("Camera").GetComponent<MenuControl>().theType = 2;
            //主菜单其作用的grid back按钮允许点击
           GameObject.Find("Back").GetComponent<UIPanel>().enabled = true;
           GameObject.Find("Menu_Sprite").collider.enabled = true;
        }
        else  //如果没赢
        {
            GameObject.Find("Camera").GetComponent<MenuControl>().MoveBack();
        }
    }

    public void LevelItemShow()
    {
        if (theitems == null)
            return;
        foreach (GameObject a in theitems)
        {
            a.GetComponent<UIPanel>().enabled = true;
            a.GetComponent<UIButtonMessage>().enabled = true;
            a.collider.enabled = true;
            // Relabels every item as the "y" group, so showing the list always starts on that
            // group's levels.
            SwitchToScene("y");
        }
    }

    public void LevelItemHide()
    {
        foreach (GameObject a in theitems)
        {
            a.GetComponent<UIPanel>().enabled = false;
            a.GetComponent<UIButtonMessage>().enabled = false;
            a.collider.enabled = false;
        }
    }

    //每个场景的开锁情况
    public void SwitchToScene(string scene)
    {
        if (theitems == null)
            return;
        // A scene string outside the four cases keeps start at 0, so it uses the "y" group's marks
        // and unlock levels but keeps its own name prefix.
        int start = 0;

        switch (scene)
        {

            case "y":
                start = 0;
                break;
            case "e":
                start = 6;
                break;
            case "p":
                start = 12;
                break;
            case "g":
                start = 18;
                break;
        }
        // With scene "e" (start 6) and j = 2, the flag is true when PassLevel is at least 8, the
        // mark is LevelMark[7] and the scene name is "e2". LevelMark needs at least start + 6
        // entries.
        int j = 1;
        foreach (GameObject a in theitems)
        {
            //如果偶赢了，解开锁，等级放入
            a.GetComponent<InitItem>().InitValue(j, (GlobelMember.PassLevel >= start + j) ? true : false, GlobelMember.LevelMark[start + j - 1], scene + j.ToString());
            j++;
        }      
    }


}
