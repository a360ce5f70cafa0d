/*
 * Shows the daily login reward panel. It builds six reward rows and ticks the ones already
 * collected, and it relabels itself when the language changes. In okClick it pays the reward for
 * the current login count, advances that count and closes. Start subscribes to LanguageChangeEvent
 * and OnDestroy removes the handler, so the panel keeps receiving refreshes until it is destroyed.
 */
using UnityEngine;
using System.Collections;

public class DailyLoginView : MonoBehaviour
{
    public UILabel okLabel;

    public UIGrid itemGrid;

    public UISprite titleIcon;

    public UISprite bg;

    private int[] timeList = new int[]{1, 2, 3, 4, 5, 6};
    /// <summary>
    /// Reward per login count. Entries 0 to 3 are coin amounts for counts 1 to 4, and okClick pays
    /// the last entry in diamonds for counts of 5 and above.
    /// </summary>
    private int[] countList = new int[]{100, 200, 300, 500, 1, 1};

    void Start()
    {
        GlobalManager.instance.globalEventController.LanguageChangeEvent += new GlobalEventController.LanguageChanged(globalEventController_LanguageChangeEvent);
        // All work in creatItemList runs before its first yield, so the rows exist by the time
        // refreshView runs.
        StartCoroutine(creatItemList());
        refreshView();
        bg.transform.localScale = GlobalConfig.SCREEN_VECTOR3;

    }

    private IEnumerator creatItemList()
    {
        string language = GlobalManager.instance.languageController.Name;
        string timeName = string.Empty; 
        string countName = string.Empty;
        string contentName = string.Empty;

        int time = GlobalManager.instance.playerInfoController.GetLoginTime();  //1 表示第2次登陆

        for (int i = 0; i < timeList.Length; i++)
        {
            // Rows stack downward, with row i at y = -cellWidth * i; with a cellWidth of 100, row
            // 2 sits at y -200.
            GameObject obj = AlnotixTools.loadPrefab("alnotix/dailyLogin/Prefab_DailyItem", itemGrid.gameObject,new Vector3(0,-itemGrid.cellWidth*i,0));
            DailyLoginItemView item =  obj.GetComponent<DailyLoginItemView>();

            timeName = language + "Time" + (i + 1);

            countName = string.Empty;
            contentName = string.Empty; 

            if (i <4)
            {
                contentName = "coin" + (i + 1);
                countName = "count" + (i + 1);
            }
            else
            {
                contentName = "diamond";
                countName =  "countDiamond";
            }

            bool isGouActive = false;
            // A row is ticked when its index is below the login count, so a count of 2 ticks rows
            // 0 and 1.
            if (i < time)
            {
                isGouActive = true;
            }

            item.refreshView(contentName, timeName, countName, isGouActive);
        }
        yield return 0;
    }

    private void globalEventController_LanguageChangeEvent()
    {
        refreshView();
    }

    void Update()
    {

    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void refreshView()
    {
        okLabel.text = GlobalManager.instance.languageController.GetLanguageByID(76);
        // The first character of the sprite name is treated as a language prefix and replaced by
        // the current language name, so 'Atitle' becomes 'Btitle' when the name is 'B'.
        string tempStr = titleIcon.spriteName.Substring(1,(titleIcon.spriteName.Length-1));
        titleIcon.spriteName = GlobalManager.instance.languageController.Name + tempStr;
    }

    private void okClick()
    {
        int time = GlobalManager.instance.playerInfoController.GetLoginTime();  //1 表示第2次登陆

        if (time <5)
        {
            // Counts 1 to 4 pay countList[time - 1] coins, e.g. a count of 3 pays 300.
            int coin = GlobalManager.instance.playerInfoController.GetCoin() + countList[time-1];       //0表示第一天登陆 
            GlobalManager.instance.playerInfoController.SetCoin(coin);
        }
        else
        {
            int diamond = GlobalManager.instance.playerInfoController.GetDiamond() + countList[countList.Length - 1];
            GlobalManager.instance.playerInfoController.SetDiamond(diamond);
        }

        time++;
        
        GlobalManager.instance.playerInfoController.SetLoginTime(time);

        NGUITools.Destroy(gameObject);

    }

    void OnDestroy()
    {
        // A freshly built delegate still removes the handler, because delegates with the same
        // target and method compare equal.
        GlobalManager.instance.globalEventController.LanguageChangeEvent -= new GlobalEventController.LanguageChanged(globalEventController_LanguageChangeEvent);
    }
}
