/*
 * A social login profile whose statics copy its fields to PlayerPrefs keys prefixed "model_" and
 * build new instances back from them. The instance getters read PlayerPrefs directly, not the
 * fields, so any instance reports the last saved user. saveInLocal and saveInLocal_InGame set
 * isLogin and clear resets it. The _InGame pair handles only ID, token, expiry and type.
 */
using System;
using UnityEngine;
using JsonFx.Json;


public class ModelSocialUser
{
    public string name;
    public string id;
    public string imageUrl;
    public string gender;
    public string token;
    public string expires_in;
    public ModelSocialUserType type;
    public static bool isLoginInGame3D;
    public static bool isLogin;

    public static bool isFirstOpenApp = true;

    public string getSocialType()
    {
        string socialType = string.Empty;
        // Any type other than facebook is reported as "sina".
        if (this.getLoginType() == ModelSocialUserType.facebook)
        {
            socialType = "facebook";
        }
        else
        {
            socialType = "sina";
        }
        return socialType;
    }

    public static void saveInLocal(ModelSocialUser user)
    {
        ModelSocialUser.isLogin = true;
        PlayerPrefs.SetString("model_uid", user.id);
        PlayerPrefs.SetString("model_name", user.name);
        PlayerPrefs.SetString("model_headImageUrl", user.imageUrl);
        PlayerPrefs.SetString("model_gender", user.gender);
        PlayerPrefs.SetString("model_token", user.token);
        PlayerPrefs.SetString("model_expires_in", user.expires_in);
        PlayerPrefs.SetInt("model_type", (int)user.type);
        LocalUserInfo local = new LocalUserInfo();
        local.id = user.id;
    }

    public static ModelSocialUser loadformLocal()
    {
        ModelSocialUser user = new ModelSocialUser();
        user.id = PlayerPrefs.GetString("model_uid");
        user.name = PlayerPrefs.GetString("model_name");
        user.imageUrl = PlayerPrefs.GetString("model_headImageUrl");
        user.token = PlayerPrefs.GetString("model_token");
        user.expires_in = PlayerPrefs.GetString("model_expires_in");
        user.gender = PlayerPrefs.GetString("model_gender");
        user.type = (ModelSocialUserType)PlayerPrefs.GetInt("model_type");
        return user;
    }

    public static void saveInLocal_InGame(ModelSocialUser user)
    {
        // Writes only ID, token, expiry and type; name, image URL and gender keep whatever was
        // saved before.
        ModelSocialUser.isLogin = true;
        PlayerPrefs.SetString("model_uid", user.id);
        PlayerPrefs.SetString("model_token", user.token);
        PlayerPrefs.SetString("model_expires_in", user.expires_in);
        PlayerPrefs.SetInt("model_type", (int)user.type);
        LocalUserInfo local = new LocalUserInfo();
        local.id = user.id;
    }

    public static ModelSocialUser loadformLocal_inGame()
    {
        // The fields this method does not load (name, image URL and gender) stay null.
        ModelSocialUser user = new ModelSocialUser();
        user.id = PlayerPrefs.GetString("model_uid");
        user.token = PlayerPrefs.GetString("model_token");
        user.expires_in = PlayerPrefs.GetString("model_expires_in");
        user.type = (ModelSocialUserType)PlayerPrefs.GetInt("model_type");
        return user;
    }

    public static void clear()
    {
        ModelSocialUser.isLogin = false;
        PlayerPrefs.SetString("model_uid", string.Empty);
        PlayerPrefs.SetString("model_name", string.Empty);
        PlayerPrefs.SetString("model_headImageUrl", string.Empty);
        PlayerPrefs.SetString("model_gender", string.Empty);
        PlayerPrefs.SetString("model_token", string.Empty);
        PlayerPrefs.SetString("model_expires_in", string.Empty);
        // Type goes back to 0, so getLoginType then returns whichever ModelSocialUserType value is
        // 0.
        PlayerPrefs.SetInt("model_type", 0);
        LocalUserInfo.clearInfo();
    }

    public string getHeadImageUrl()
    {
        return PlayerPrefs.GetString("model_headImageUrl");
    }

    /// <summary>
    /// An empty expiry counts as expired. Otherwise the stored text is parsed with
    /// Convert.ToDateTime under the current culture, which throws FormatException on text it cannot
    /// read. The result is compared with local time, and only a moment strictly after the expiry
    /// counts as expired.
    /// </summary>
    public bool isExpires()
    {
        string expires_s = this.getExpires_in();
        if (string.IsNullOrEmpty(expires_s))
        {
            return true;
        }
        DateTime expires = Convert.ToDateTime(expires_s);
        if (DateTime.Compare(DateTime.Now, expires) > 0)
        {
            return true;
        }
        return false;
    }
    public string getToken()
    {
        return PlayerPrefs.GetString("model_token");
    }
    public string getName()
    {
        return PlayerPrefs.GetString("model_name");
    }
    public int getGender()
    {
        string gender = PlayerPrefs.GetString("model_gender");
        // Gives 1 for "m" or "male" and 0 for anything else, including an empty value.
        return gender == "m" || gender == "male" ? 1 : 0;
    }
    public string getUID()
    {
        // Reads the stored key, not the id field, so it can differ from this instance's id.
        return PlayerPrefs.GetString("model_uid");
    }
    public ModelSocialUserType getLoginType()
    {
        return (ModelSocialUserType)PlayerPrefs.GetInt("model_type");
    }
    public string getExpires_in()
    {
        return PlayerPrefs.GetString("model_expires_in");
    }

}
