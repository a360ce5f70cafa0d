using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static cache of the friend list and of friends' level records, shared across scenes.
/// </summary>
public class ModelSocialFriend
{
	private static List<ModelFriend> FriendsInfo;
	public static myModelResult myresult;
	public static bool isFriend = false;

	public string dealFriendText_weibo(string str)
	{
		Dictionary<string, object> dictionary = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(str);
		// The "users" key must hold an array of objects. Each entry needs id, name, gender and
		// avatar_large, otherwise the loop throws.
		Dictionary<string, object>[] array = dictionary["users"] as Dictionary<string, object>[];
		ModelSocialFriend.FriendsInfo = new List<ModelFriend>();
		List<string> list = new List<string>();
		Dictionary<string, object>[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			Dictionary<string, object> dictionary2 = array2[i];
			list.Add(dictionary2["id"].ToString());
			ModelFriend modelFriend = new ModelFriend();
			modelFriend.uid = dictionary2["id"].ToString();
			modelFriend.name = dictionary2["name"].ToString();
			modelFriend.gender = dictionary2["gender"].ToString();
			modelFriend.imageUrl = dictionary2["avatar_large"].ToString();
			ModelSocialFriend.FriendsInfo.Add(modelFriend);
		}
		// Returns the friend ids as a JSON array and replaces the cached friend list.
		string result = JsonFx.Json.JsonWriter.Serialize(list);
		return result;
	}

	public string dealFriendText_facebook(string str)
	{
		Debug.Log("-----dealFriendText_facebook---11----");
		Dictionary<string, object> dictionary = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(str);
		Dictionary<string, object>[] array = dictionary["data"] as Dictionary<string, object>[];
		Debug.Log("-----dealFriendText_facebook---22----");
		ModelSocialFriend.FriendsInfo = new List<ModelFriend>();
		List<string> list = new List<string>();
		Debug.Log("-----dealFriendText_facebook---333----");
		Dictionary<string, object>[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			Dictionary<string, object> dictionary2 = array2[i];
			list.Add(dictionary2["id"].ToString());
			ModelFriend modelFriend = new ModelFriend();
			modelFriend.uid = dictionary2["id"].ToString();
			modelFriend.name = dictionary2["name"].ToString();
			modelFriend.gender = dictionary2["gender"].ToString();
			// Facebook entries carry no image, so imageUrl stays null.
			ModelSocialFriend.FriendsInfo.Add(modelFriend);
		}
		string result = JsonFx.Json.JsonWriter.Serialize(list);
		Debug.Log(" --dealFriendText_facebook--" + result);
		return result;
	}

	public void dealFriend_normal(List<xFriendModel> flist)
	{
		ModelSocialFriend.FriendsInfo = new List<ModelFriend>();
		using (List<xFriendModel>.Enumerator enumerator = flist.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				xFriendModel current = enumerator.Current;
				ModelFriend modelFriend = new ModelFriend();
				modelFriend.uid = current.id;
				modelFriend.name = current.name;
				modelFriend.gender = current.gender;
				modelFriend.imageUrl = current.headurl;
				ModelSocialFriend.FriendsInfo.Add(modelFriend);
			}
		}
	}

	public string getNextFiveMap()
	{
		return JsonFx.Json.JsonWriter.Serialize(GlobelMember.map.getNextFiveFriendList_social());
	}

	public static void SaveFriendRecord(string strResult)
	{
		// Skipped when neither the x login nor the ShareSDK login is on.
		if (xSocialManager.instance.playerController.getLoginType() == string.Empty && !ModelSocialUser.isLogin)
		{
			return;
		}
		Dictionary<string, object> dictionary = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(strResult);
		ModelSocialFriend.myresult = new myModelResult();
		ModelSocialFriend.myresult.result = dictionary["result"].ToString();
		ModelSocialFriend.myresult.message = dictionary["message"].ToString();
		Dictionary<string, object>[] array = dictionary["output"] as Dictionary<string, object>[];
		ModelSocialFriend.myresult.records = new List<myModelGameRecord>();
		Dictionary<string, object>[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			Dictionary<string, object> dictionary2 = array2[i];
			myModelGameRecord myModelGameRecord = new myModelGameRecord();
			myModelGameRecord.game_id = dictionary2["game_id"].ToString();
			myModelGameRecord.users = new List<myModelRecordUser>();
			Dictionary<string, object>[] array3 = dictionary2["record"] as Dictionary<string, object>[];
			// A game with no record array is left out of the records entirely.
			if (array3 == null)
			{
				continue;
			}
			Dictionary<string, object>[] array4 = array3;
			for (int j = 0; j < array4.Length; j++)
			{
				Dictionary<string, object> dictionary3 = array4[j];
				myModelRecordUser myModelRecordUser = new myModelRecordUser();
				myModelRecordUser.id = dictionary3["user_id"].ToString();
				myModelRecordUser.content = dictionary3["content"].ToString();
				myModelGameRecord.users.Add(myModelRecordUser);
			}
			ModelSocialFriend.myresult.records.Add(myModelGameRecord);
		}
	}

	public static void clear()
	{
		ModelSocialFriend.myresult = null;
	}

	/// <summary>
	/// True when any user's record for mapID has content other than "False". A null or empty result
	/// gives false.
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
		foreach (myModelGameRecord current in ModelSocialFriend.myresult.records)
		{
			if (current.game_id == mapID)
			{
				using (List<myModelRecordUser>.Enumerator enumerator2 = current.users.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						myModelRecordUser current2 = enumerator2.Current;
						if (!(current2.content == "False"))
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	public static myModelGameRecord getRecord(string map_id)
	{
		myModelGameRecord result = null;
		// Requires SaveFriendRecord to have run first, since myresult must not be null. With
		// duplicate game_ids the last match wins.
		using (List<myModelGameRecord>.Enumerator enumerator = ModelSocialFriend.myresult.records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				myModelGameRecord current = enumerator.Current;
				if (current.game_id == map_id)
				{
					result = current;
				}
			}
		}
		return result;
	}

	public static ModelFriend getFriendByID(string id)
	{
		ModelFriend result = null;
		// Requires a friend list to have been loaded first. The first uid match is returned, or
		// null if there is none.
		using (List<ModelFriend>.Enumerator enumerator = ModelSocialFriend.FriendsInfo.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ModelFriend current = enumerator.Current;
				if (id == current.uid)
				{
					result = current;
					break;
				}
			}
		}
		return result;
	}
}
