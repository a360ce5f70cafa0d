/*
 * Loads the shop catalogue from localized XML, merges in each item's saved level from PlayerInfo
 * plus its upgrade price and attribute, and serves filtered views of the list. GetShopModeAllList
 * is the only method that loads data; before it runs, every query returns an empty list or null
 * and PayShopComplete credits nothing. buyShop charges coins or diamonds, marks the item owned and
 * saves its level through setPlayerInfo and SetShopLevel, which also recompute the upgrade values.
 * Real-money items go to UIAndDateBinding instead and are credited in PayShopComplete.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Reflection;

/// <summary>
/// 商店功能
/// </summary>
public class ShopController
{
    /// <summary>
    /// Holds ShopMode objects. It is null until the first GetShopModeAllList call, then rebuilt
    /// only by loadShopXml.
    /// </summary>
    private ArrayList shopDataList;     //商店总列表
 
    /// <summary>
    /// Kept after loading so upgradeShopLevel can reread the upgrade rows on every level change.
    /// shopLanguageChange replaces the shop list.
    /// </summary>
    private XmlNodeList shopXmlList;
    private XmlNodeList upgradeXmlList;


    /// <summary>
    /// 读取Shop的Xml 结构化成ShopMode
    /// </summary>
    /// <param name="languageName"></param>
    /// <param name="platformName"></param>
    private void loadShopXml(string languageName, string platformName = "iphone")
    {
        // The item file name is the language name followed by _Shop; the upgrade file is shared by
        // all languages.
        XmlDocument xmlDoc = XmlIO.LoadXML("Shop", languageName + "_Shop");
        // Each child of the root e element is one item.
        shopXmlList = xmlDoc.SelectSingleNode("e").ChildNodes;

        //xml 里面读出来的 5 个升级道具的属性
        xmlDoc = XmlIO.LoadXML("Shop", "Shop_Upgrade");
        upgradeXmlList = xmlDoc.SelectSingleNode("e").ChildNodes;

        // Must run after both lists are set, because building the items also applies the upgrade
        // rows.
        initShopModeList();
    }

    private void initShopModeList()
    {
        // Rebuilds the list from scratch, so ShopMode objects that callers got from an earlier
        // load are no longer updated.
        shopDataList = null;
        shopDataList = new ArrayList();
        for (int i = 0; i < shopXmlList.Count; i++)
        {
            // Every child element is read without checks. A missing element makes SelectSingleNode
            // return null and the read throw, and non-numeric text makes Convert.ToInt32 throw
            // FormatException.
            int shopId = Convert.ToInt32(shopXmlList[i].SelectSingleNode("id").InnerText);
            int upgradeType = Convert.ToInt32(shopXmlList[i].SelectSingleNode("upgradeType").InnerText);
            int showType = Convert.ToInt32(shopXmlList[i].SelectSingleNode("showType").InnerText);
            int payType = Convert.ToInt32(shopXmlList[i].SelectSingleNode("payType").InnerText);
            int coin = Convert.ToInt32(shopXmlList[i].SelectSingleNode("coin").InnerText);
            int diamond = Convert.ToInt32(shopXmlList[i].SelectSingleNode("diamond").InnerText);
            string money = shopXmlList[i].SelectSingleNode("money").InnerText;
            string name = shopXmlList[i].SelectSingleNode("name").InnerText;
            string icon = shopXmlList[i].SelectSingleNode("icon").InnerText;
            string iap_id = shopXmlList[i].SelectSingleNode("iap_id").InnerText;
            string describe = shopXmlList[i].SelectSingleNode("describe").InnerText;
            int count = Convert.ToInt32(shopXmlList[i].SelectSingleNode("count").InnerText); ;
            int type = Convert.ToInt32(shopXmlList[i].SelectSingleNode("type").InnerText); ;
            string more = shopXmlList[i].SelectSingleNode("more").InnerText;

            ShopMode shopMode = new ShopMode();
            shopMode.id = shopId;
            shopMode.upgradeType = upgradeType;
            shopMode.showType = showType;
            shopMode.coin = coin;
            shopMode.diamond = diamond;
            shopMode.money = money;
            shopMode.name = name;
            shopMode.icon = icon;
            shopMode.iap_id = iap_id;
            shopMode.describe = describe;
            shopMode.payType = payType;
            shopMode.count = count;
            shopMode.type = type;
            shopMode.more = more;
            //本地保存的Shop数据
            int currLevel = 0;
            ///取得playerInfo里面对应的  Shop_、等级
            PlayerInfo pInfo = GlobalManager.instance.playerInfoController.GetPlayerInfo();

            // Reflection looks up a public PlayerInfo field named GlobalConfig.SHOP_ followed by
            // the id. When no such field exists, the item stays unowned at level 0.
            FieldInfo field = pInfo.GetType().GetField( GlobalConfig.SHOP_ + shopId);
            if (field != null)
            {
                // The saved value is both the ownership flag and the level: 0 means not owned, and
                // for upgrade items it is the level reached.
                int fieldValue = Convert.ToInt32(field.GetValue(pInfo).ToString());
                shopMode.isHas = fieldValue;
                currLevel = fieldValue;
            }
            shopMode.currLevel = currLevel;

            shopDataList.Add(shopMode);
        }


        ///同步5个升级道具的属性
        for (int i = 0; i < shopDataList.Count; i++)
        {
            upgradeShopLevel(shopDataList[i] as ShopMode);
        }
    }


    /// <summary>
    /// 根据升级道具升级
    /// </summary>
    /// <param name="shopMode"></param>
    private void upgradeShopLevel(ShopMode shopMode)
    {
        // Items without a matching upgrade row keep the coin price from the shop XML. A matching
        // row overrides coin, currAtt and maxLevel.
        for (int i = 0; i < upgradeXmlList.Count; i++)
        {
            int shopId = Convert.ToInt32(upgradeXmlList[i].SelectSingleNode("id").InnerText);

            if (shopMode.id == shopId)    //升级id与商店id一样对应，道具的id
            {
                int coinInit = Convert.ToInt32(upgradeXmlList[i].SelectSingleNode("coinInit").InnerText);  //初始值
                float coinRate = Convert.ToSingle(upgradeXmlList[i].SelectSingleNode("coinRate").InnerText);    //升级涨幅
                // This is the price of the next level. With coinInit 100, coinRate 50 and
                // currLevel 1, coin is 100 + 50 * 2 = 200.
                shopMode.coin = Convert.ToInt32(coinInit + coinRate * (shopMode.currLevel + 1));

                int attInit = Convert.ToInt32(upgradeXmlList[i].SelectSingleNode("attInit").InnerText);  //初始值
                float attRate = Convert.ToSingle(upgradeXmlList[i].SelectSingleNode("attRate").InnerText);    //升级涨幅
                // The attribute uses the current level: attInit 10, attRate 2.5 and currLevel 2
                // give 15.
                shopMode.currAtt = Convert.ToSingle(attInit + attRate * shopMode.currLevel);

                int maxLevel = Convert.ToInt32(upgradeXmlList[i].SelectSingleNode("maxLevel").InnerText);  //最大等级
                // Levels count from 0, so a maxLevel of 3 in XML stores 2, allowing levels 0, 1
                // and 2.
                shopMode.maxLevel = maxLevel - 1; //最大值从0开始
            }
        }

        ///合成突破兽 = 突破 +生命值
        if (shopMode.id == 5)
        {
            ShopMode temp = GetShopModeByShopId(3);
            int att =(int) temp.currAtt + (int)shopMode.currAtt ;
            //突破兽总属性为负数
            if (att < 1) 
            {
                att = 1;
            }
            shopMode.currAtt = att;
        }
    }

    /// <summary>
    /// 设置商店升级道具等级 并保存到playerInfo中
    /// </summary>
    /// <param name="shopId"></param>
    /// <param name="level"></param>
    public void SetShopLevel(int shopId,int level)
    {
        // An unknown id changes and saves nothing.
        ShopMode shopMode = GetShopModeByShopId(shopId);
        if (shopMode != null)
        {
            shopMode.currLevel = level;
            upgradeShopLevel(shopMode);

            // Item 5 is recomputed because its attribute depends on item 3's.
            if (shopMode.id == 3)   //突破兽
            {
                upgradeShopLevel(GetShopModeByShopId(5));
            }
            // The level is saved under the same field name that initShopModeList reads back.
            GlobalManager.instance.playerInfoController.SetPlayerInfo(GlobalConfig.SHOP_ + shopId, level);
        }
    }

    /// <summary>
    /// 保存用户数
    /// </summary>
    /// <param name="shopMode"></param>
    private void setPlayerInfo(ShopMode shopMode)
    {
        // Items that are not upgrades save their ownership flag, which is 1 after a purchase.
        // Upgrade items (upgradeType 1) go up one level, capped at maxLevel: currLevel 1 with
        // maxLevel 2 saves 2, and at 2 it stays 2.
        int level = shopMode.isHas;
        if (shopMode.upgradeType == 1)
        {
            level = shopMode.currLevel;
            if (level < shopMode.maxLevel)
            {
                level++;
            }
        }
        SetShopLevel(shopMode.id, level);
    }

    /// <summary>
    /// 设置角色身体的装备
    /// </summary>
    /// <param name="shopMode"></param>
    public Boolean SetPlayerHeadAndBody(ShopMode shopMode)
    {
        // Returns true for any owned item, even one already worn or of a type that is neither head
        // nor body. It returns false only for unowned items, and those change nothing.
        Boolean changed = false;

        int type = shopMode.type;
        int id = shopMode.id;
        int level = shopMode.isHas;
        if (level > 0)
        {
            if (type == GlobalConfig.SHOP_TYPE_HEAD)    
            {
                if (GlobalManager.instance.playerInfoController.GetShop_Head_Id() != id)
                {
                    GlobalManager.instance.playerInfoController.SetShop_Head_Id(id);
                }
            }
            else if (type == GlobalConfig.SHOP_TYPE_BODY)
            {
                if (GlobalManager.instance.playerInfoController.GetShop_Boby_Id() != id)
                {
                     GlobalManager.instance.playerInfoController.SetShop_Boby_Id(id);
                }
            } 
            changed = true;   
        }
        return changed;
    }


    /// <summary>
    /// 购买成功，加钻石和金币
    /// </summary>
    /// <param name="iap_id"></param>
    public void PayShopComplete(string iap_id)
    {
        // Every item with a matching iap_id is credited. Type 1 adds count coins, type 2 adds
        // count diamonds, and other types add nothing.
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode shopMode = shopDataList[i] as ShopMode;
                if (shopMode.iap_id == iap_id) 
                {
                    if (shopMode.type == 1)
                    {
                        int coin = GlobalManager.instance.playerInfoController.GetCoin() + shopMode.count;
                        GlobalManager.instance.playerInfoController.SetCoin(coin);
                    }
                    else if (shopMode.type == 2)
                    {
                        int diamond = GlobalManager.instance.playerInfoController.GetDiamond() + shopMode.count;
                        GlobalManager.instance.playerInfoController.SetDiamond(diamond);
                    }              
                }
            }
        }
    }

    /// <summary>
    /// 拥有的商品
    /// </summary>
    /// <returns></returns>
    public ArrayList GetHasShopModeList()
    {
        ArrayList list = new ArrayList();
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode shopMode = shopDataList[i] as ShopMode;
                if (shopMode.isHas > 0)
                {
                    list.Add(shopMode);
                }
            }
        }
        return list;    
    }

    /// <summary>
    /// 获取正在戴的头部对象
    /// </summary>
    /// <returns>返回null或者headId</returns>
    public ShopMode GetHeadShopMode()
    {
        ShopMode shopMode =null;
        // Returns the first item whose id equals the saved head id, or null when none matches.
        int headId = GlobalManager.instance.playerInfoController.GetShop_Head_Id();
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode temp = shopDataList[i] as ShopMode;
                if (temp.id ==headId)
                {
                    shopMode = temp;
                    break;
                }
            }
        }
        return shopMode;
    }

    /// <summary>
    /// 获取正在穿的身体对象
    /// </summary>
    /// <returns>返回null或者bodyId</returns>
    public ShopMode GetBodyShopMode()
    {
        ShopMode shopMode = null;
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode temp = shopDataList[i] as ShopMode;
                // Same lookup as GetHeadShopMode but for the saved body id; returns null when none
                // matches.
                if (temp.id == GlobalManager.instance.playerInfoController.GetShop_Boby_Id())
                {
                    shopMode = temp;
                    break;
                }
            }
        }
        return shopMode;
    }

    /// <summary>
    /// 返回shoplist
    /// </summary>
    /// <returns></returns>
    public ArrayList GetShopModeAllList()
    {
        if (shopDataList == null)
        {
            // Loads in the current language on first use. Later language changes reach the list
            // only through shopLanguageChange.
            loadShopXml(GlobalManager.instance.languageController.Name);
        }
        return shopDataList;
    }

    /// <summary>
    /// 语言变化的时候重新设置文字
    /// </summary>
    public void shopLanguageChange()
    {
        // Does nothing before the first load. Only describe and money are replaced from the new
        // language file. Other fields, such as name, keep the language the list was loaded in, and
        // items missing from the new file keep their old text.
        if (shopDataList != null)
        {
            XmlDocument xmlDoc = XmlIO.LoadXML("Shop", GlobalManager.instance.languageController.Name + "_Shop");
            shopXmlList = xmlDoc.SelectSingleNode("e").ChildNodes;
            for (int i = 0; i < shopXmlList.Count; i++)
            {
                int id = Convert.ToInt32(shopXmlList[i].SelectSingleNode("id").InnerText);
                string describe = shopXmlList[i].SelectSingleNode("describe").InnerText;
                string money = shopXmlList[i].SelectSingleNode("money").InnerText;
                ShopMode shopMode = GetShopModeByShopId(id);
                if (shopMode != null)
                {
                    shopMode.describe = describe;
                    shopMode.money = money;
                }
            }
        }
    }

    /// <summary>
    /// 根据showType 返回相应的对象列表
    /// </summary>
    /// <param name="ShowType"></param>
    /// <returns></returns>
    public ArrayList GetShopModeByShowType(int ShowType)
    {
        // Each call returns a new list holding the same ShopMode objects, so changes made to them
        // reach the shop data.
        ArrayList list = new ArrayList();
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode shopMode = shopDataList[i] as ShopMode;
                if (shopMode.showType == ShowType)
                {
                    list.Add(shopMode);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 根据升级状态获取相应数据列表
    /// </summary>
    /// <param name="upgradeType"></param>
    /// <returns></returns>
    public ArrayList GetShopModeByUpgradeType(int upgradeType)
    {
        ArrayList list = new ArrayList();
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode shopMode = shopDataList[i] as ShopMode;
                if (shopMode.upgradeType == upgradeType)
                {
                    list.Add(shopMode);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 根据type值获取相应数据列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ArrayList GetShopModeByType(int type)
    {
        ArrayList list = new ArrayList();
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode shopMode = shopDataList[i] as ShopMode;
                if (shopMode.type == type)
                {
                    list.Add(shopMode);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 没有返回NULL
    /// </summary>
    /// <param name="shopId"></param>
    /// <returns></returns>
    public ShopMode GetShopModeByShopId(int shopId)
    {
        ShopMode shopMode = null;
        if (shopDataList != null)
        {
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode temp = shopDataList[i] as ShopMode;
                // Returns the first item with this id, or null if none matches or nothing is
                // loaded.
                if (temp.id == shopId)
                {
                    shopMode = temp;
                    break;
                }
            }
        }
        return shopMode;
    }

    /// <summary>
    /// 根据一个id串来获取返回数组 (没有返回0 1 2必有)
    /// </summary>
    /// <param name="idList"></param>
    /// <returns></returns>
    public ArrayList GetShopModeByIdList(int[] idList)
    {
        ArrayList list = new ArrayList();
        if (shopDataList != null)
        {
            // Results follow the shop list order, not idList order. Duplicate ids in idList still
            // add an item only once, and unknown ids are skipped.
            for (int i = 0; i < shopDataList.Count; i++)
            {
                ShopMode shopMode = shopDataList[i] as ShopMode;
                for (int j = 0; j < idList.Length; j++)
                {
                    int id = idList[j];
                    if (shopMode.id == id)
                    {
                        list.Add(shopMode);
                        break;
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    ///  0购买成功 1金币不足 2钻石不足 3钱
    /// </summary>
    /// <param name="shopMode"></param>
    public int  buyShop(ShopMode shopMode)
    {
        // Returns 0 when paid (a coin or diamond pack is credited at once), 1 or 2 when coins or
        // diamonds are short, and -1 for real money payments, which finish later in PayShopComplete.
        int flag = -1;
        int payType = shopMode.payType;
        // Pay type 1 compares the balance with shopMode.coin, which for upgrade items is the
        // next-level price.
        if (payType == 1)   
        {
            int coin = GlobalManager.instance.playerInfoController.GetCoin();
            if (coin >= shopMode.coin)
            {
                // Ownership is set before setPlayerInfo, because that method saves isHas for items
                // that are not upgrades.
                shopMode.isHas = 1;         //1表示拥有  0表示没有              
                int valCoin = coin - shopMode.coin;
                GlobalManager.instance.playerInfoController.SetCoin(valCoin);
                setPlayerInfo(shopMode);      //写入用户数据
                flag = 0;
            }
            else
            {   flag =  payType;}
        }
        else if (payType == 2)      
        {
            int diamond = GlobalManager.instance.playerInfoController.GetDiamond();
            int diamond1 =0 ;
            // Items with showType 4 cost their attribute value in diamonds, truncated: a currAtt
            // of 14.7 costs 14.
            if (shopMode.showType == 4)
            {
                diamond1 = (int)shopMode.currAtt;
            }
            else
            {
                 diamond1 = shopMode.diamond;
            }
            if (diamond >= diamond1)
            {
                shopMode.isHas = 1;         //1表示拥有  0表示没有
                int valDiamond = diamond - diamond1;
                GlobalManager.instance.playerInfoController.SetDiamond(valDiamond);
                setPlayerInfo(shopMode);      //写入用户数据
                flag = 0;
            }
            else
            {
                flag = payType;
            }
        }
        else if (payType == 3)    //支付功能
        {
            // Only starts the store purchase. No balance or ownership changes here, and flag stays
            // -1.
            UIAndDateBinding.IAP_shopBuyEvent_item1(shopMode.iap_id);
        }

        //用金币或钻石买到的金币包、钻石包，加上它的数量
        if (flag == 0 && shopMode.type == 1)
        {
            // The pack is credited after the price is taken, with the balance read again. With 80
            // diamonds, a 1000-coin pack priced at 50 diamonds leaves 30 diamonds and adds 1000
            // coins.
            GlobalManager.instance.playerInfoController.SetCoin(GlobalManager.instance.playerInfoController.GetCoin() + shopMode.count);
        }
        else if (flag == 0 && shopMode.type == 2)
        {
            GlobalManager.instance.playerInfoController.SetDiamond(GlobalManager.instance.playerInfoController.GetDiamond() + shopMode.count);
        }
       
        return flag;
    }
}
