/*
 * Restores a saved social login when the start menu opens and asks the time server whether to
 * grant the daily-login reward. On first app open, Start restores the user from loadformLocal.
 * When ModelSocialUser.isLoginInGame3D is set, it restores from loadformLocal_inGame instead. It
 * then asks for the time whenever isLogin is set. Each resume after the first reloads the user,
 * refreshes the friend list and asks again. Every time request ends in timeCallback, which
 * compares server time with the stored last login.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameStartMenu_Social : MonoBehaviour
{
	private IOSDoor door;
	private SocialController sdk;
	private GameStarMenuUI menu;
	/// <summary>
	/// Makes backPause ignore the first resume notification this component receives.
	/// </summary>
	private bool isFirstTimeOpen = true;

	private void Start()
	{
		this.door = GameObject.Find("_IOSDoor").GetComponent<IOSDoor>();
		this.sdk = this.door.GetComponent<SocialController>();
		this.menu = base.GetComponent<GameStarMenuUI>();
		// Each flag is cleared before its restore runs, so that restore happens once per setting
		// of the flag.
		if (ModelSocialUser.isFirstOpenApp)
		{
			ModelSocialUser.isFirstOpenApp = false;
			this.reOpen();
		}
		else if (ModelSocialUser.isLoginInGame3D)
		{
			ModelSocialUser.isLoginInGame3D = false;
			this.reOpen_ingame();
		}
		if (ModelSocialUser.isLogin)
		{
			GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, new WWWServer.WWWCallback(this.timeCallback));
		}
	}

	private void Update()
	{
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			this.backPause();
		}
	}

	/// <summary>
	/// Rebuilds a token from the stored user and hands it to the SDK for facebook or weibo. An
	/// expired user, or any other login type, changes nothing and sends no time request.
	/// </summary>
	private void reOpen_ingame()
	{
		ModelSocialUser modelSocialUser = ModelSocialUser.loadformLocal_inGame();
		if (modelSocialUser.isExpires())
		{
			return;
		}
		ModelSocialToken modelSocialToken = new ModelSocialToken();
		modelSocialToken.uid = modelSocialUser.getUID();
		modelSocialToken.access_token = modelSocialUser.getToken();
		modelSocialToken.expires_in = modelSocialUser.getExpires_in();
		if (modelSocialUser.getLoginType() == ModelSocialUserType.facebook)
		{
			this.sdk.TokenFacebook(modelSocialToken);
			GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, new WWWServer.WWWCallback(this.timeCallback));
		}
		else if (modelSocialUser.getLoginType() == ModelSocialUserType.weibo)
		{
			this.sdk.TokenWeibo(modelSocialToken);
			GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, new WWWServer.WWWCallback(this.timeCallback));
		}
	}

	/// <summary>
	/// Same as reOpen_ingame, but reads the user saved through loadformLocal.
	/// </summary>
	private void reOpen()
	{
		ModelSocialUser modelSocialUser = ModelSocialUser.loadformLocal();
		if (modelSocialUser.isExpires())
		{
			return;
		}
		ModelSocialToken modelSocialToken = new ModelSocialToken();
		modelSocialToken.uid = modelSocialUser.getUID();
		modelSocialToken.access_token = modelSocialUser.getToken();
		modelSocialToken.expires_in = modelSocialUser.getExpires_in();
		if (modelSocialUser.getLoginType() == ModelSocialUserType.facebook)
		{
			this.sdk.TokenFacebook(modelSocialToken);
			GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, new WWWServer.WWWCallback(this.timeCallback));
		}
		else if (modelSocialUser.getLoginType() == ModelSocialUserType.weibo)
		{
			this.sdk.TokenWeibo(modelSocialToken);
			GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, new WWWServer.WWWCallback(this.timeCallback));
		}
	}

	/// <summary>
	/// An expired stored user stops the refresh; otherwise the friend list and the reward check
	/// both run.
	/// </summary>
	private void backPause()
	{
		if (this.isFirstTimeOpen)
		{
			this.isFirstTimeOpen = false;
			return;
		}
		ModelSocialUser modelSocialUser = ModelSocialUser.loadformLocal();
		if (modelSocialUser.isExpires())
		{
			return;
		}
		this.sdk.getFriendListWeb(modelSocialUser);
		GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, new WWWServer.WWWCallback(this.timeCallback));
	}

	/// <summary>
	/// Network errors, empty bodies and replies without a "time" key are dropped without a reward.
	/// </summary>
	private void timeCallback(WWW www)
	{
		if (www.error != null)
		{
		}
		else if (www.text != null)
		{
			string text = www.text;
			Dictionary<string, object> reply = null;
			if (!string.IsNullOrEmpty(text))
			{
				reply = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(text);
			}
			if (reply == null || !reply.ContainsKey("time"))
			{
				return;
			}
			string unixTime = reply["time"].ToString();
			// Reward window: hours left in the last login day are 24 - its time of day. For a login
			// at 20:00 that is 4. More than 4 hours later grants a reward. 28 or more hours later
			// resets the login streak before granting.
			DateTime serverTime = TimeUtil.GetTimeDateByUnixString(unixTime);
			DateTime lastLoginTime = GlobalManager.instance.playerInfoController.GetLastLoginTime();
			TimeSpan timeSpan = serverTime - lastLoginTime;
			// Example: with the last login at 20:00 and the server at 09:00 the next day, 13 − 4 =
			// 9, which is inside (0, 24), so the dialog shows. Two days later at 10:00 gives 38 −
			// 4 = 34, so the streak resets first. The same day at 23:00 gives 3 − 4 < 0, so
			// nothing happens.
			float hoursLeftInLoginDay = (float)(24 - lastLoginTime.TimeOfDay.TotalHours);
			if (timeSpan.TotalHours - hoursLeftInLoginDay > 0.0)
			{
				if (timeSpan.TotalHours - hoursLeftInLoginDay < 24.0)
				{
					GlobalManager.instance.dialogController.showDailyLogin(base.transform.parent.gameObject);
					// Storing the server time as the last login pushes the threshold to the next
					// day. With 09:00 stored, a reply at 12:00 gives 3 − 15 < 0, so no second
					// reward.
					GlobalManager.instance.playerInfoController.SetLastLoginTime(serverTime);
				}
				else
				{
					GlobalManager.instance.playerInfoController.ResetLoginTime();
					GlobalManager.instance.dialogController.showDailyLogin(base.transform.parent.gameObject);
					GlobalManager.instance.playerInfoController.SetLastLoginTime(serverTime);
				}
			}
		}
	}
}
