/*
 * Static helpers that keep social user and friend data on the device. Single values go to
 * PlayerPrefs. A user's friend IDs are one underscore-joined string under "weiboFriends" plus the
 * user ID, and friend-map pairs are another under "weiboFriendData" plus the user ID. Head images
 * are downloaded by saveFriendImage into a PNG under persistentDataPath/user and read back by
 * setFriendImageUrl, so the save must finish before the load can find a file.
 */
using System.Collections;
using UnityEngine;

public class IODataFriend
{
    public static bool isLogin;

    /// <summary>
    /// UserID|_ Functions
    /// </summary>
    public static void saveUserID(string pName, string val)
    {
        // The key is "webUser" plus pName, so getUnserID("ID") reads the same key as the
        // parameterless getUnserID.
        PlayerPrefs.SetString("webUser"+pName, val);
    }

    //get users ID
    public static string getUnserID(string pName)
    {
        return PlayerPrefs.GetString("webUser"+pName);
    }
	
    // get users ID
    public static string getUnserID()
    {
        return PlayerPrefs.GetString("webUserID");
    }

    /// <summary>
    /// FriendsID | Functions
    /// </summary>
    //save/get friends infos
    public static void saveFirendsInfo(string friendID, string friendProperty, string value)
    {
        // The key joins friend and property with an underscore, e.g. ("42", "name") gives
        // "42_name".
        PlayerPrefs.SetString(friendID + "_" + friendProperty, value);
    }

    public static string getFriendInfo(string friendID, string friendProperty)
    {
        return PlayerPrefs.GetString(friendID + "_" + friendProperty);
    }

    //save player all friends id's
    public static void saveFriendsID(string friendID, string userID)
    {
        string webfriendID = "weiboFriends" + userID;
        string curData = PlayerPrefs.GetString(webfriendID);
        string id = friendID;
        // Appends only IDs not already listed: with "a_b" stored, adding "c" gives "a_b_c" and
        // adding "b" changes nothing.
        if (curData.Length > 0)
        {
            string[] arry = PlayerPrefs.GetString(webfriendID).Split('_');
            bool isHaveID = false;
            foreach (string s in arry)
            {
                if (id == s) { isHaveID = true; break; }
            }

            if (!isHaveID)
            {
                PlayerPrefs.SetString(webfriendID, curData + "_" + id);
            } 
        }
        else
        {
            PlayerPrefs.SetString(webfriendID, id);
        }
    }

    public static string getFriendsID(int index)
    {
        // Reads the list of the user that ModelUser reports as logged in; an index beyond the list
        // throws IndexOutOfRangeException.
        string nowUserID = ModelUser.getUID();
        string webfriendID = "weiboFriends" + nowUserID;
        string[] arry = PlayerPrefs.GetString(webfriendID).Split('_');
        return arry[index];
    }

    /// <summary>
    ///FriendData_ Functions  map name
    /// </summary>
    ///

    public static void saveFriendsData(string friendID, string userID, string game_id)//save player all friends data
    {
        string webfriend_DataID = "weiboFriendData" + userID; 
        string curData = PlayerPrefs.GetString(webfriend_DataID);
        // Each entry pairs friend and game ID with a comma, e.g. "7,el3", and entries are joined
        // with underscores like the friend ID list.
        string id = friendID+","+game_id;
        if (curData.Length > 0)
        {
            string[] arry = PlayerPrefs.GetString(webfriend_DataID).Split('_');
            bool isHaveID = false;
            foreach (string s in arry)
            {
                if (id == s) { isHaveID = true; break; }
            }

            if (!isHaveID)
            {
                PlayerPrefs.SetString(webfriend_DataID, curData + "_" + id);
            } 
        }
        else
        {
            PlayerPrefs.SetString(webfriend_DataID, id);
        }
    }

    public static void getFriendsData(int index, string userID)
    {
    }
    public static int FriendCount(string userID)
    {
        // Splitting an empty string yields one empty element, so a user with no stored friends
        // counts as 1.
        string[] arry = PlayerPrefs.GetString("weiboFriends" + userID).Split('_');
        return arry.Length;
    }
    public static bool isExitMap(string friendID, string game_id, string userID)
    {
        string webfriend_DataID = "weiboFriendData" + userID; 
	    string[] arry = PlayerPrefs.GetString(webfriend_DataID).Split('_');
        string id = friendID + "," + game_id;
        bool isHaveID = false;
		
        foreach (string s in arry)
        {
            if (id == s) { isHaveID = true; break; }
        }

	    return isHaveID;
    }

    /// <summary>
    /// save/get user UserImage
    /// </summary>
    ///

    public static IEnumerator saveFriendImage(string friendID, string url)
    {	
        WWW headimage = new WWW(url);		
        yield return headimage;
        // On a download error the coroutine stops and any earlier file stays in place.
        if (!string.IsNullOrEmpty(headimage.error))
        {
            yield break;
        }

        string path = getFilePath(friendID);
        if (System.IO.File.Exists(path)) {System.IO.File.Delete(path);}
        byte[] byt = headimage.texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(path, byt);
    }

    public static IEnumerator setFriendImageUrl(string friendID, UITexture textureHead)
    {
        string _textureURL = getFilePath(friendID);
        WWW _www = new WWW("file://"+_textureURL);
        yield return _www;
        
        if (!string.IsNullOrEmpty(_www.error))
        {
            yield break;
        }

        // LoadImageIntoTexture replaces this starting size with the loaded image's own size.
        Texture2D _tempTexture = new Texture2D(128,128);
        _www.LoadImageIntoTexture(_tempTexture);
        textureHead.material.mainTexture = _tempTexture;

    }

    private static string getFilePath(string userID)
    {
        string path = Application.persistentDataPath + "/user/";
        // Creates the folder on demand, so both image coroutines can call this before any file
        // exists.
        if (!System.IO.Directory.Exists(path)) { System.IO.Directory.CreateDirectory(path); }

        path = path + userID+".png";
        return path;
    }
	
	
    public static void log(string userID)
    {
	
    }
	
    public static void clear(string userID)
    {
        // Empties both lists for the user but leaves per-friend property keys and saved image
        // files.
        PlayerPrefs.SetString("weiboFriends"+userID, string.Empty);
        PlayerPrefs.SetString("weiboFriendData"+userID, string.Empty);
    }
}
