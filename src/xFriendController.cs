/*
 * Builds the friend list from a JSON reply, keeps it in flist and passes it to the social
 * manager's friend list. Later calls read that list: getFriendjson turns the ids into a JSON
 * array, getModelByID finds one friend, and downRecord sends the ids with the next maps to the
 * download request. getFriendjson and getModelByID loop over flist without a null check, so
 * analyzeJson must have stored a list first; clear resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;


	//好朋友的信息控制
	public class xFriendController
	{
		//自己所有的好朋友信息
		List<xFriendModel>  flist;
		
		public xFriendController()
		{
			
		}
		
		
		public void analyzeJson(string json)
		{
			Dictionary<string, object> result = JsonReader.Deserialize<Dictionary<string, object>>(json);
			
			// A missing "msg" key gives null, which fails the type test below and clears flist.
			object msg = result.ContainsKey("msg") ? result["msg"] : null;
			Debug.Log("---analyzeJson--11-" + (msg is Dictionary<string, object>[]));
			
			// Only an array of JSON objects passes here; any other msg leaves flist null, which
			// downRecord treats as nothing to download.
			if (!(msg is Dictionary<string, object>[]))
			{
				flist = null;
				return;
			}
			
			
			Debug.Log("-----analyzeJson-22-");
			flist = new List<xFriendModel>();
			
			Dictionary <string, object> [] dicArray = (Dictionary <string, object> []) result["msg"];
			foreach (Dictionary<string, object> dic in dicArray)
			{
				xFriendModel fm  = new xFriendModel();
				// Missing fields become empty strings through TinTool.getJsonKey, so no field is
				// null.
				fm.id = TinTool.getJsonKey(dic, "id");
				fm.name = TinTool.getJsonKey(dic, "name");
				fm.headurl = TinTool.getJsonKey(dic, "headurl");
				fm.gender = TinTool.getJsonKey(dic, "gender");
				
				flist.Add(fm);
			}
			// The manager receives this same list instance.
			xSocialManager.instance.MyfriendList.dealFriend_normal(flist);
		}
		
		
		
		
		public string getFriendjson()
		{
			List<string> ls = new List<string>();
			foreach (xFriendModel fm in flist)
			{
				Debug.Log("---" + fm.ToString());
				Debug.Log("---" + fm.id);
				ls.Add(fm.id);
			}
			
			// Example: friends with ids "a" and "b" give ["a","b"].
			string json = JsonWriter.Serialize(ls);
			
			Debug.Log("---" + ls.Count + json);
			return json;
		}
		
		
		
		public xFriendModel getModelByID(string id)
		{
			xFriendModel xfm = null;
			
			foreach (xFriendModel fm in flist)
			{
				
				// First friend with an equal id wins; no match returns null.
				if (fm.id == id)
				{
					xfm = fm;
					break;
				}
			}
			
			return xfm;
		}
		
	
		
		public void downRecord()
		{
			Debug.Log("---downRecord--" + (flist == null));
			
			// A list never set, or cleared, stops here before any request is made.
			if (flist == null)
			{
				return;
			}
			
			Debug.Log("--downRecord---" + flist.Count);
			string users = getFriendjson();
			
			// Map ids for the request come from GlobelMember.map.
			string maps = GlobelMember.map.getNextFiveFriendList();
			
			Debug.Log("--downRecord---" + users);
			Debug.Log("--downRecord---" + maps);
			
			//启动下载
			xSocialManager.instance.phpManage.downloadMuliRecord(users, maps);
		}
		
		/// <summary>
		/// Also clears the stored friend data in ModelSocialFriend, not just this list.
		/// </summary>
		public void clear()
		{
			flist = null;
			ModelSocialFriend.clear();
		}
		
		
		public void mydebug(xFriendModel pm)
		{
			Debug.Log("--id--" + pm.id + "--name--" + pm.name + "--url--" + pm.headurl + "--gender--" + pm.gender);
			
		}
		
	
}
