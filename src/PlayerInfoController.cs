/*
 * Owns the one PlayerInfo object and loads it from PlayerPrefs JSON at construction. Every setter
 * writes its field, then saves the whole object and raises PlayerInfoChangeEvent through
 * changed(). Loading never raises the event, so construction does not depend on the event
 * controller. The getters read the live object.
 */
using UnityEngine;
using System;
using System.Reflection;
using LitJson;

/// <summary>
/// 本地玩家信息：读取、修改、保存；每次修改都保存并发出PlayerInfoChangeEvent
/// </summary>
public class PlayerInfoController
{
	private PlayerInfo playerInfo;

	public PlayerInfoController()
	{
		loadPlayerInfo();
	}

	/// <summary>
	/// 从PlayerPrefs读取，没有或者读不出来就用新玩家的默认值
	/// </summary>
	private void loadPlayerInfo()
	{
		// Unreadable JSON is logged and, like a missing key, falls back to a new PlayerInfo with
		// its initializer defaults.
		playerInfo = null;
		if (PlayerPrefs.HasKey(GlobalConfig.PLAYER_INFO_KEY))
		{
			string json = PlayerPrefs.GetString(GlobalConfig.PLAYER_INFO_KEY);
			try
			{
				playerInfo = JsonMapper.ToObject<PlayerInfo>(json);
			}
			catch (Exception e)
			{
				Debug.LogWarning("playerInfo can not be read: " + e.Message);
			}
		}
		if (playerInfo == null)
		{
			playerInfo = new PlayerInfo();
		}
		// The loaded volumes are copied into GlobelSetting here, at load.
		GlobelSetting.bgaVolume = playerInfo.musicVol;
		GlobelSetting.seVolume = playerInfo.soundVol;
	}

	private void savePlayerInfo()
	{
		PlayerPrefs.SetString(GlobalConfig.PLAYER_INFO_KEY, JsonMapper.ToJson(playerInfo));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 保存并通知
	/// </summary>
	private void changed()
	{
		// Each call rewrites the whole object and flushes PlayerPrefs, so several setters in a row
		// save several times.
		savePlayerInfo();
		GlobalManager.instance.globalEventController.SendPlayerInfoChangeEvent();
	}

	/// <summary>
	/// Returns the live object, not a copy: changing its fields directly is not saved and raises no
	/// event until some setter calls changed().
	/// </summary>
	public PlayerInfo GetPlayerInfo()
	{
		return playerInfo;
	}

	/// <summary>
	/// 按字段名设置一个整数值（商店用 shop_id 保存等级）
	/// </summary>
	/// <param name="fieldName"></param>
	/// <param name="value"></param>
	public void SetPlayerInfo(string fieldName, int value)
	{
		// GetField finds only public fields by exact name, so SetPlayerInfo("shop_1", 2) sets that
		// item's level to 2. A non-int field such as isStudy makes SetValue throw
		// ArgumentException.
		FieldInfo field = playerInfo.GetType().GetField(fieldName);
		// An unknown name is logged, and nothing is saved or sent.
		if (field == null)
		{
			Debug.LogWarning("PlayerInfo has no field " + fieldName);
			return;
		}
		field.SetValue(playerInfo, value);
		changed();
	}

	public int GetCoin()
	{
		return playerInfo.coin;
	}

	public void SetCoin(int coin)
	{
		playerInfo.coin = coin;
		changed();
	}

	public int GetDiamond()
	{
		return playerInfo.diamond;
	}

	public void SetDiamond(int diamond)
	{
		playerInfo.diamond = diamond;
		changed();
	}

	public float GetMusicVol()
	{
		return playerInfo.musicVol;
	}

	public void SetMusicVol(float vol)
	{
		playerInfo.musicVol = vol;
		changed();
	}

	public float GetSoundVol()
	{
		return playerInfo.soundVol;
	}

	public void SetSoundVol(float vol)
	{
		playerInfo.soundVol = vol;
		changed();
	}

	/// <summary>
	/// 语言由languageController切换，这里只保存
	/// </summary>
	/// <param name="languageName"></param>
	public void SetLanguageName(string languageName)
	{
		playerInfo.languageName = languageName;
		changed();
	}

	public int GetShop_Head_Id()
	{
		return playerInfo.shopHeadId;
	}

	public void SetShop_Head_Id(int id)
	{
		playerInfo.shopHeadId = id;
		changed();
	}

	public int GetShop_Boby_Id()
	{
		return playerInfo.shopBodyId;
	}

	public void SetShop_Boby_Id(int id)
	{
		playerInfo.shopBodyId = id;
		changed();
	}

	/// <summary>
	/// 连续登录第几天，1表示第一天
	/// </summary>
	/// <returns></returns>
	public int GetLoginTime()
	{
		return playerInfo.loginTime;
	}

	public void SetLoginTime(int time)
	{
		playerInfo.loginTime = time;
		changed();
	}

	/// <summary>
	/// 中断了连续登录，从第一天重新开始
	/// </summary>
	public void ResetLoginTime()
	{
		// 1 is the first day, the same start a new PlayerInfo has.
		playerInfo.loginTime = 1;
		changed();
	}

	public DateTime GetLastLoginTime()
	{
		return playerInfo.lastLoginTime;
	}

	public void SetLastLoginTime(DateTime time)
	{
		playerInfo.lastLoginTime = time;
		changed();
	}

	/// <summary>
	/// true 表示还没有完成新手教学
	/// </summary>
	/// <returns></returns>
	public bool GetIsStudy()
	{
		return playerInfo.isStudy;
	}

	public void SetIsStudy(bool isStudy)
	{
		playerInfo.isStudy = isStudy;
		changed();
	}
}
