using UnityEngine;

/// <summary>
/// 商店数据模块
/// </summary>
public class ShopMode 
{
    public int id;
    public string icon = string.Empty;
    public string name;
    public string describe = string.Empty;

    public string iap_id = string.Empty;
    /// <summary>
    /// These defaults hold only until initShopModeList fills each field from the XML.
    /// </summary>
    public int count = 1000;
    public string money = "0.1111￥";
   

    public int upgradeType;
    public int showType;
    public int payType;
    public int coin;
    public int diamond;
    public int type = 1;  // 1金币 2 钻石 3钱
    public string more = "0%";

    /// <summary>
    /// Above 0 means owned; for upgrade items it is also the saved level.
    /// </summary>
    public int isHas;       //在playerInfo 中对应的值  0表示没有 
    public int maxLevel = 3;   //只有升级问题 从0,1,2 是3级

    public int currLevel = 3;  //当前等级  用于决定价格   
    public float currAtt = 3; //当前参数 用于决定增加值（对于升级用途）&&或者并且对S能量，直接就是钻石值  

    public ShopMode()
    {
    }
}
