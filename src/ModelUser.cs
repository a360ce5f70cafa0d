/*
 * Static store for the logged-in user: credentials and profile live in PlayerPrefs keys prefixed
 * "model_", and the friend list lives in the static FriendsInfo. The full saveInfo sets isLogin.
 * The short one writes only ID, token, expiry and type and leaves isLogin alone. clear empties the
 * credentials, drops FriendsInfo and calls RecordFriend.clear, but keeps name, image URL and
 * gender.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class ModelUser
{
    public string name;
    public int gender;
    private string uid;
    private string token;
    private string expires_in;
    private string headImageUrl;
    public static List<ModelFriend> FriendsInfo;
    public static bool isLoginInGame3D;
    public static bool isLogin;
    public static bool isFriend;

    public static bool isFirstOpenApp = true;

    public static void saveInfo(string uid, string name, string imageUrl, string token, string expires_in, int gender, SocialType type)
    {
        ModelUser.isLogin = true;
        PlayerPrefs.SetString("model_uid", uid);
        PlayerPrefs.SetString("model_name", name);
        PlayerPrefs.SetString("model_headImageUrl", imageUrl);
        // Gender is stored here as an int, which getGender reads back with GetInt.
        PlayerPrefs.SetInt("model_gender", gender);
        PlayerPrefs.SetString("model_token", token);
        PlayerPrefs.SetString("model_expires_in", expires_in);
        PlayerPrefs.SetInt("model_type", (int)type);
    }
    public static void saveInfo(string uid, string token, string expires_in, SocialType type)
    {
        PlayerPrefs.SetString("model_uid", uid);
        PlayerPrefs.SetString("model_token", token);
        PlayerPrefs.SetString("model_expires_in", expires_in);
        PlayerPrefs.SetInt("model_type", (int)type);
    }

    public static void clear()
    {
        PlayerPrefs.SetString("model_uid", string.Empty);
        PlayerPrefs.SetString("model_token", string.Empty);
        PlayerPrefs.SetString("model_expires_in", string.Empty);
        PlayerPrefs.SetInt("model_type", 0);
        FriendsInfo = null;
        ModelUser.isLogin = false;

        RecordFriend.clear();
    }

    public static string getHeadImageUrl()
    {
        return PlayerPrefs.GetString("model_headImageUrl");
    }

    /// <summary>
    /// Always reports not expired; the stored expiry is never checked.
    /// </summary>
    public static bool isExpires()
    {

        return false;
    }
    public static string getToken()
    {
        return PlayerPrefs.GetString("model_token");
    }
    public static string getName()
    {
        return PlayerPrefs.GetString("model_name");
    }
    public static int getGender()
    {
        return PlayerPrefs.GetInt("model_gender");
    }
    public static string getUID()
    {
        return PlayerPrefs.GetString("model_uid");
    }
    public static SocialType getLoginType()
    {
        return (SocialType)PlayerPrefs.GetInt("model_type");
    }
    public static string getExpires_in()
    {
        return PlayerPrefs.GetString("model_expires_in");
    }

    public static string getFriendNameByID(string id)
    {
        // getFriendByID returns null for an unknown ID, so this line then throws
        // NullReferenceException.
        ModelFriend friend = getFriendByID(id);
        return friend.name;
    }

    public static ModelFriend getFriendByID(string id)
    {
        ModelFriend friend = null;
        // FriendsInfo must be filled first; after clear it is null and the loop throws. The first
        // friend with a matching uid wins.
        foreach (ModelFriend f in FriendsInfo)
        {
            if (id == f.uid)
            {
                friend = f;
                break;
            }
        }
        return friend;
    }


}
