/*
 * Parses friend lists from weibo JSON, facebook JSON or a list of xFriendModel into the static
 * FriendsInfo, and parses the server's per-game friend records into the static myresult. Each deal
 * method replaces FriendsInfo wholesale; the two JSON ones also return the friend ids as a JSON
 * array string. getFriendByID, isExitRecord and getRecord read these statics, so they see whatever
 * the latest parse stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelSocialFriend
{
	/// <summary>
	/// Shared by all instances. It stays null until a deal method runs, and getFriendByID throws
	/// until then.
	/// </summary>
	private static List<ModelFriend> FriendsInfo;
	public static myModelResult myresult;
	public static bool isFriend = false;

	/// <summary>
	/// Reads "users"; every entry needs id, name, gender and avatar_large, or the indexer throws.
	/// Ids go through ToString, so users with ids 1 and 2 return ["1","2"].
	/// </summary>
	public string dealFriendText_weibo(string str)
	{
		Dictionary<string, object> reply = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(str);
		Dictionary<string, object>[] users = reply["users"] as Dictionary<string, object>[];
		ModelSocialFriend.FriendsInfo = new List<ModelFriend>();
		List<string> ids = new List<string>();
		for (int i = 0; i < users.Length; i++)
		{
			Dictionary<string, object> user = users[i];
			ids.Add(user["id"].ToString());
			ModelFriend modelFriend = new ModelFriend();
			modelFriend.uid = user["id"].ToString();
			modelFriend.name = user["name"].ToString();
			modelFriend.gender = user["gender"].ToString();
			modelFriend.imageUrl = user["avatar_large"].ToString();
			ModelSocialFriend.FriendsInfo.Add(modelFriend);
		}
		return JsonFx.Json.JsonWriter.Serialize(ids);
	}

	/// <summary>
	/// Reads "data" instead of "users" and leaves imageUrl unset; each entry must still carry a
	/// gender key.
	/// </summary>
	public string dealFriendText_facebook(string str)
	{
		Debug.Log("-----dealFriendText_facebook---11----");
		Dictionary<string, object> reply = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(str);
		Dictionary<string, object>[] users = reply["data"] as Dictionary<string, object>[];
		Debug.Log("-----dealFriendText_facebook---22----");
		ModelSocialFriend.FriendsInfo = new List<ModelFriend>();
		List<string> ids = new List<string>();
		Debug.Log("-----dealFriendText_facebook---333----");
		for (int i = 0; i < users.Length; i++)
		{
			Dictionary<string, object> user = users[i];
			ids.Add(user["id"].ToString());
			ModelFriend modelFriend = new ModelFriend();
			modelFriend.uid = user["id"].ToString();
			modelFriend.name = user["name"].ToString();
			modelFriend.gender = user["gender"].ToString();
			ModelSocialFriend.FriendsInfo.Add(modelFriend);
		}
		string result = JsonFx.Json.JsonWriter.Serialize(ids);
		Debug.Log(" --dealFriendText_facebook--" + result);
		return result;
	}

	/// <summary>
	/// Copies fields one to one and returns nothing, unlike the JSON parsers.
	/// </summary>
	public void dealFriend_normal(List<xFriendModel> flist)
	{
		ModelSocialFriend.FriendsInfo = new List<ModelFriend>();
		foreach (xFriendModel friend in flist)
		{
			ModelFriend modelFriend = new ModelFriend();
			modelFriend.uid = friend.id;
			modelFriend.name = friend.name;
			modelFriend.gender = friend.gender;
			modelFriend.imageUrl = friend.headurl;
			ModelSocialFriend.FriendsInfo.Add(modelFriend);
		}
	}

	/// <summary>
	/// Returns GlobelMember.map.getNextFiveFriendList_social() serialised as a JSON string.
	/// </summary>
	public string getNextFiveMap()
	{
		return JsonFx.Json.JsonWriter.Serialize(GlobelMember.map.getNextFiveFriendList_social());
	}

	/// <summary>
	/// Builds myresult from "result", "message" and the "output" array, turning each game's
	/// "record" entries into user id and content pairs. A game without a "record" array is skipped
	/// before it is added, so it never appears in records.
	/// </summary>
	public static void SaveFriendRecord(string strResult)
	{
		// Skipped when neither the x login nor the ShareSDK login is on.
		if (xSocialManager.instance.playerController.getLoginType() == string.Empty && !ModelSocialUser.isLogin)
		{
			return;
		}
		Dictionary<string, object> reply = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(strResult);
		ModelSocialFriend.myresult = new myModelResult();
		ModelSocialFriend.myresult.result = reply["result"].ToString();
		ModelSocialFriend.myresult.message = reply["message"].ToString();
		Dictionary<string, object>[] games = reply["output"] as Dictionary<string, object>[];
		ModelSocialFriend.myresult.records = new List<myModelGameRecord>();
		for (int i = 0; i < games.Length; i++)
		{
			Dictionary<string, object> game = games[i];
			myModelGameRecord gameRecord = new myModelGameRecord();
			gameRecord.game_id = game["game_id"].ToString();
			gameRecord.users = new List<myModelRecordUser>();
			Dictionary<string, object>[] records = game["record"] as Dictionary<string, object>[];
			if (records == null)
			{
				continue;
			}
			for (int j = 0; j < records.Length; j++)
			{
				Dictionary<string, object> record = records[j];
				myModelRecordUser recordUser = new myModelRecordUser();
				recordUser.id = record["user_id"].ToString();
				recordUser.content = record["content"].ToString();
				gameRecord.users.Add(recordUser);
			}
			ModelSocialFriend.myresult.records.Add(gameRecord);
		}
	}

	/// <summary>
	/// Clears only myresult; FriendsInfo keeps its last list.
	/// </summary>
	public static void clear()
	{
		ModelSocialFriend.myresult = null;
	}

	/// <summary>
	/// Returns true if any game with game_id equal to mapID has a user whose content is anything
	/// other than the exact string "False", so "false" still counts. A null myresult, no records or
	/// no match gives false.
	/// </summary>
	public static bool isExitRecord(string mapID)
	{
		bool result = false;
		if (ModelSocialFriend.myresult == null)
		{
			return false;
		}
		if (ModelSocialFriend.myresult.records == null || ModelSocialFriend.myresult.records.Count <= 0)
		{
			return false;
		}
		foreach (myModelGameRecord gameRecord in ModelSocialFriend.myresult.records)
		{
			if (gameRecord.game_id == mapID)
			{
				foreach (myModelRecordUser recordUser in gameRecord.users)
				{
					if (recordUser.content != "False")
					{
						result = true;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the last matching game, because the loop does not stop early, or null. Unlike
	/// isExitRecord, it needs myresult to be set.
	/// </summary>
	public static myModelGameRecord getRecord(string map_id)
	{
		myModelGameRecord result = null;
		foreach (myModelGameRecord gameRecord in ModelSocialFriend.myresult.records)
		{
			if (gameRecord.game_id == map_id)
			{
				result = gameRecord;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first friend whose uid equals id, or null when none does.
	/// </summary>
	public static ModelFriend getFriendByID(string id)
	{
		ModelFriend result = null;
		foreach (ModelFriend friend in ModelSocialFriend.FriendsInfo)
		{
			if (id == friend.uid)
			{
				result = friend;
				break;
			}
		}
		return result;
	}
}
