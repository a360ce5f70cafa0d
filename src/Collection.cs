/*
 * Keeps a static list of collection item resource paths, rebuilt from PlayerPrefs.
 * GetMyCollections clears the list and calls InitCollectionList, which probes keys "C_<type>_<n>"
 * for each letter of ctypes and n from 1 to 9; SaveToList turns each key found into
 * "CollectionItems/<type>/<type>_<n>". GetCollectionCount turns such a path back into its key to
 * read the stored count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  收集物类.
/// </summary>
public class Collection
{
	public static int sumMapPart=0;
	public static int section=-1;
	public static int randMapID=0;

	///保存从chestitem脚本里传递过来的itemType
    static List<string> collections = new List<string>();
    private static string ctypes = "ACDMS";
    public static void Clear()
    {
        // Only the three counters are reset; the collections list is left as it is.
        sumMapPart = 0;
        section = -1;
        randMapID = 0;
    }
	public static void SaveToList(string itemType,int id)
    {
        collections.Add("CollectionItems/"+itemType+"/" + itemType+"_"+id);
    }
    /// <summary>
    /// 根据图片路径获取收藏宝箱中相关物品的数量
    /// </summary>
    /// <param name="cpath"></param>
    /// <returns></returns>
    public static int GetCollectionCount(string cpath)
    {
        // Takes the file name after the last '/', as in "CollectionItems/A/A_3" giving key "C_A_3".
        string key = "C_" + cpath.Substring(cpath.LastIndexOf('/') + 1);
        int value = PlayerPrefs.GetInt(key);      
        return value;
    }
    /// <summary>
    /// 获得
    /// </summary>
    public static void InitCollectionList()
    {
        for (int i = 0; i < ctypes.Length; i++)
        {
            int j = 0;
            // Pre-increment runs j from 1 through 9, so index 0 is never probed.
            while (++j<=9 )
            {
                if (PlayerPrefs.HasKey("C_" + ctypes[i] + "_" + j))
                {
                    SaveToList(ctypes[i].ToString(),j);
                }
                
            }
        }
    }

    /// <summary>
    /// 获取收藏宝箱
    /// </summary>
    /// <returns></returns>
    public static List<string> GetMyCollections()
    {
        // Clearing first stops repeated calls from piling up duplicates; callers get the shared
        // list instance, which the next call clears again.
        collections.Clear();
        InitCollectionList();
        return collections;
    }
}
