/*
 * Holds the game's shared state and small helpers. UserInfo describes one player and their run
 * records. UserRunData maps player ids to distances, and UserTempData keeps per-player operation
 * indexes, aligned by position with GlobelMember.playerList, plus a dead-player list. GlobelMember
 * stores the local player, the player lists, scores, level arrays, login state and lazily created
 * server and map objects. GlobelSetting clamps and scales volumes and raises a change event, and
 * GlobelData hands out random AI names and head images. Most of this sits in static fields, which
 * persist across scene loads.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class UserInfo
{
    /// <summary>
    /// 头像
    /// </summary>
    public Texture2D headPic;

    /// <summary>
    /// 级别 1~5
    /// </summary>
    public int level;
    public string name;
    /// <summary>
    /// 1代表男
    /// 0代表女
    /// </summary>
    public int sex;
    public string id;//bodhi01
    public int score;//200
    public int money;

    /// <summary>
    /// 服装列表
    /// </summary>
    public List<string> suit = new List<string>();

    /// <summary>
    /// 网络url地址
    /// </summary>
    public string url;

    public int runDistant;//700
    /// <summary>
    /// ture 死亡 false 未死亡
    /// </summary>
    public bool isDead;

    public float rundis;
    public float curRundis;
    public float recordTime;
    public List<OperaRecord> operaRecords = new List<OperaRecord>();
    public int operaRecordsIndex;
    public List<ToolRecord> toolRecords = new List<ToolRecord>();
    public int toolRecordsIndex;
    public int backupIndex;
    public int deadType = 41;

    public string headImage;//换头像

    public bool isLocalAI = false;
}

public class UserRunData
{
    /*实时距离*/
    public static Hashtable playerRunData = new Hashtable();
    public static void SavePlayerRunDistant(string id, int distant)
    {
        // Removing an existing entry first avoids Hashtable.Add throwing on a duplicate key; the
        // distance is stored as a string, and GetPlayerRunDistant parses it back, returning 0 for
        // unknown ids.
        if (playerRunData.ContainsKey(id))
        {
            playerRunData.Remove(id);
        }

        playerRunData.Add(id, distant.ToString());
    }

    public static int GetPlayerRunDistant(string id)
    {
        if (playerRunData.ContainsKey(id))
        {
            return int.Parse(playerRunData[id].ToString());
        }

        return 0;
    }
}

public class UserTempData
{
    /*用户操作索引*/
    static List<int> userOperateIndex = new List<int>();
    /*死亡的用户*/
    static List<string> deadUser = new List<string>();

    public static bool isWearInvisibilityCloak = false;

    /// <summary>
    /// 获得用户的操作索引
    /// </summary>
    /// <param name="userID"></param>
    /// <returns></returns>
    public static int GetOperateIndex(string userID)
    {
        // The id must be in playerList and userOperateIndex must already have an entry at that
        // position; otherwise the list indexer throws ArgumentOutOfRangeException.
        int i = 0;
        foreach (UserInfo user in GlobelMember.playerList)
        {
            if (user.id == userID)
            {
                break;
            }
            i++;            
        }
        return userOperateIndex[i];
    }

    /// <summary>
    /// 以ID为Key设置userOperateIndex
    /// </summary>
    /// <param name="operateIndex"></param>
    public static void SetOperateIndex(string userID, int operateIndex)
    {
        //如果没有用户操作记录，进行初始化
        if (userOperateIndex.Count < GlobelMember.playerList.Count)
        {
            userOperateIndex.Add(0);
            
            
        }
        else
        {
            int index = 0;
            for (index = 0; index < GlobelMember.playerList.Count; index++)
            {
                if (userID == GlobelMember.playerList[index].id)
                {
                    break;
                }
            }

            if (index < GlobelMember.playerList.Count)
            {
                // Only positive indexes are stored: 0 or a negative leaves the old value, and an
                // unknown id changes nothing.
                if (operateIndex > 0)
                {
                    userOperateIndex[index] = operateIndex;
                }
            }
        }
    }

    /// <summary>
    /// 清理本地数据
    /// </summary>
    public static void ClearUserTempData()
    {
        userOperateIndex.Clear();
        deadUser.Clear();
        isWearInvisibilityCloak = false;
    }

    public static void SetToZero()
    {
        // Unlike ClearUserTempData, this keeps one entry per player, so SetOperateIndex keeps
        // storing values without refilling the list.
        for (int i = 0; i < userOperateIndex.Count; i++)
        {
            userOperateIndex[i] = 0;
        }
    }

    public static bool IsPlayerDead(string userID)
    {
        if (deadUser.Contains(userID))
        {
            return true;
        }
        return false;
    }

    public static void AddDeadPlayer(string userID)
    {
        // Duplicates are allowed; IsPlayerDead only checks Contains, so they make no difference
        // there.
        deadUser.Add(userID);
    }
}

public class RankUser
{
    public string name;
    public string score;
}

public class GlobelMember
{
    // 本地玩家信息
    public static UserInfo player = new UserInfo();

    //玩家列表
    public static List<UserInfo> playerList = new List<UserInfo>();
    //排行榜
    public static List<UserInfo> playerListRun = new List<UserInfo>();

    public static List<RankUser> rankList = new List<RankUser>();

    //复活点
    public static List<Vector3> relivePoints = new List<Vector3>();

    //场景中玩家数量
    //如果是单机AI，为2；如果是多人联网，为players.Count
    public static int playerCountInScene = 0;

    //是不是主页面进入剧情模式游戏
    public static bool isFirstTimeInGamePlayScene = true;

    public static bool IsWin = false;

    //游戏中的所有分数，跨场景可以访问
    public static int GameCoin;
    public static int GameScore;
    public static int MaxLevel = 24;
    public static int PassLevel = 18;


    /// <summary>
    /// Both arrays are sized from MaxLevel when the class initializes, giving 24 entries; changing
    /// MaxLevel later does not resize them.
    /// </summary>
    public static int[] LevelMark = new int[MaxLevel];
    public static int[] LevelScore = new int[MaxLevel];

    //这个是从主场景跳转到匹配中转场景时填充的
    //为加载场景的名称
    public static string LoadScene;
    public static bool isCoinAudioPlay = false;
    public static bool isMissleDead = false;


    public static string LoadLevel_Endless;
    //需要读取的游戏场景
    public static string LoadedLevel;
    public static string LoadedEL;
    /// <summary>
    /// ID
    /// </summary>
    public static string loginID;
    public static LoginState theLoginState=LoginState.logout;

    public static LoginState loginState=LoginState.logout;
    //网络状态
    public static NetworkState theNetWork;

    public static int ReallCoin = 100000;
    public static int RealDiamond = 1000;

    static private GlobelServer _serverController;
    static public GlobelServer serverController
    {
        get
        {
            if (_serverController == null)
            {
                _serverController = new GlobelServer();
            }
            return _serverController;
        }
    }
    static private GlobelMap _map;
    static public GlobelMap map
    {
        get
        {
            if (_map == null)
            {
                _map = new GlobelMap();
            }
            return _map;
        }
    }

    //调用函数加载游戏场景
    public static void LoadGame(string levelName)
    {
        // Every level loads through the MainGame3D scene; the chosen name is kept here, and
        // EndPoint and ElementTrigger compare it against "y0n".
        LoadedLevel = levelName;
        Application.LoadLevel("MainGame3D");//Loading也调用了这个
    }

    public static MyGameStat myGameStat;

    public static void getGameCoin()
    {
    }

    public static void setGameCoin()
    {
    }

    public static void setGameDiamond()
    {
    }

    public static void getGameDiamond()
    {
    }

    public static void initUserID()
    {
        // A missing or empty stored id falls back to "BB"; in both branches the display name is
        // set equal to the id.
        if (LocalUserInfo.getLocalData("id") == null || LocalUserInfo.getLocalData("id") == string.Empty)
        {
            player.id = "BB";
            player.name = player.id;
        }
        else
        {
            player.id = LocalUserInfo.getLocalData("id");
            player.name = player.id;
        }
    }




}

public class GlobelSetting
{

    public static bool MatchFriend = false;
    public static float maxSourceAudioVolume_bga = 1.0f;
    public static float maxSourceAudioVolum_se = 1.0f;

    /// <summary>
    /// 声音的大小
    /// </summary>
    public static float bgaVolume = 0.5f;
    public static float seVolume = 0.5f;

    /// <summary>
    /// 声音调节
    /// </summary>
    /// <param name="type"></param>
    /// <param name="volume"></param>
    public static void SoundSetting(string type, float volume)
    {
        // Clamps to the 0–1 range and stores it for "sound" or "background", leaving other types'
        // values as they were, then reapplies both values through the float overload.
        if (volume > 1f)
        {
            volume = 1f;
        }

        if (volume < 0f)
        {
            volume = 0f;
        }
        if (type == "sound")
        {
            seVolume = volume;
        }
        else if (type == "background")
        {
            bgaVolume = volume;
        }
        SoundSetting(bgaVolume, seVolume);
    }

    /// <summary>
    /// 调节声音通知所有对象
    /// </summary>
    /// <param name="bga"></param>
    /// <param name="se"></param>
    public static void SoundSetting(float bga, float se)
    {
        // max - (1 - v) * max equals v * max, so 0.5 with a max of 1.0 gives 0.5; the event fires
        // only if either result differs from what playerInfoController reports.
        bgaVolume = maxSourceAudioVolume_bga - (1 - bga) * maxSourceAudioVolume_bga;
        seVolume = maxSourceAudioVolum_se - (1 - se) * maxSourceAudioVolum_se;

        if (bgaVolume != GlobalManager.instance.playerInfoController.GetMusicVol() || seVolume != GlobalManager.instance.playerInfoController.GetSoundVol())
        {
            GlobalManager.instance.globalEventController.SendVolumeChangedEvent(bgaVolume, seVolume);
        }
    }
}

public class GlobelData
{

    public static List<string> _playlistName;

    public static List<string> _AIImageList;

    public static void reset()
    {
        _playlistName = null;
        _AIImageList = null;
    }

    public static string getAIName()
    {
        // Integer Random.Range excludes the upper bound, so ids 84 through 135 can be drawn.
        int i = UnityEngine.Random.Range(84, 136);
        return GlobalManager.instance.languageController.GetLanguageByID(i, null);
    }

    public static string getAIImage()
    {
        if (_AIImageList == null)
        {
            _AIImageList = new List<string>();
            // Builds ten paths ending in 1 to 10, on first use or after reset.
            for (int i = 1; i < 11; i++)
            {
                _AIImageList.Add("2dUI/Texture/AI_HeadImage/" + i);
            }
        }
        // Each pick is removed, so images don't repeat until reset; after ten calls the list is
        // empty, Range(0, 0) returns 0 and the indexer throws.
        int index = UnityEngine.Random.Range(0, _AIImageList.Count);
        string resultImg = _AIImageList[index];
        _AIImageList.RemoveAt(index);
        return resultImg;
    }

    public static string getBodhiImage()
    {
        return "2dUI/Texture/AI_HeadImage/Bodhi";
    }
}
