/*
 * Tracks the signed-in player. analyzePlayerJson reads the player JSON into pm, starts the addUser
 * request through phpManage and then sets islogin. isOK and getLoginType report success only when
 * both islogin and pm are set, and Logout clears both together. saveInLocal writes a model's
 * fields to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;


	//自己的信息控制
	public class xPlayerController
	{
		//自己的信息
		private bool islogin;
		xPlayerModel pm;
		
		public xPlayerController()
		{
			
		}
		
		public bool isloginState()
		{
			if (islogin)
			{
				return true;
			}
			return false;
		}
		
		
		public void  analyzePlayerJson(string json)
		{						
			Dictionary<string, object> result = JsonReader.Deserialize<Dictionary<string, object>>(json);
			
			// A reply without "msg" returns early and leaves any earlier pm and login state as
			// they were.
			if (!result.ContainsKey("msg"))
			{
				return;
			}
			
			// The cast expects "msg" to be a single JSON object, not an array.
			Dictionary<string, object> msgs = (Dictionary<string, object>)result["msg"];
			pm = new xPlayerModel();
			pm.id = TinTool.getJsonKey(msgs, "id");
			pm.name = TinTool.getJsonKey(msgs, "name");;
			
			pm.headurl = TinTool.getJsonKey(msgs, "headurl");
			pm.gender = TinTool.getJsonKey(msgs, "gender");
			pm.type = TinTool.getJsonKey(msgs, "type");
			
			//通过PHP保存玩家信息
			xSocialManager.instance.phpManage.addUser(pm);
			
			// Set after pm is assigned, so whenever islogin is true pm holds a model. The addUser
			// coroutine has only been started at this point; islogin does not wait for the server.
			islogin = true;
		}
		
		//玩家必须数据全部返回才ok
		public bool isOK()
		{
			if (islogin)
			{
				if (pm != null)
				{
					return true;
				}
				return false;
			}
			return false;
		}
		
		/// <summary>
		/// Both "not logged in" and "no model" give an empty string.
		/// </summary>
		public string getLoginType()
		{
			if (islogin)
			{
				if (pm != null)
				{
					return pm.type;
				}
				return  string.Empty;
			}
			return string.Empty;
		}
		
		
		public void  mydebug(xPlayerModel pm)
		{
			Debug.Log("--id--" + pm.id + "--name--" + pm.name + "--url--" + pm.headurl + "--gender--" + pm.gender);
		}
		
		private void   _debug(Dictionary<string, object> dic, string key)
		{
			Debug.Log("---" + key + "---" + TinTool.getJsonKey(dic, key));
		}
		
		/// <summary>
		/// Unlike _debug, indexes the key directly, so a missing key throws KeyNotFoundException.
		/// </summary>
		private void  _debug1(Dictionary<string, object> dic, string key)
		{
			Debug.Log("---" + key + "---" + dic[key].ToString());
		}
		
		public void  saveInLocal(xPlayerModel model)
		{
			// The five PlayerPrefs keys are written one by one; nothing here calls
			// PlayerPrefs.Save.
			PlayerPrefs.SetInt("xloginState", 1);
			PlayerPrefs.SetString("xPlayerID", model.id);
			PlayerPrefs.SetString("xPlayerName", model.name);
			PlayerPrefs.SetString("xPlayerHeadurl", model.headurl);
			PlayerPrefs.SetString("xPlayerGender", model.gender);
			LocalUserInfo local = new LocalUserInfo();
			local.id = model.id;
		}
		
		
		public xPlayerModel getPlayerModel()
		{
			return pm;
		}
		
		
		/// <summary>
		/// Clears only local state; the native logout goes through xSocialExchange.Logout.
		/// </summary>
		public void Logout()
		{
			
			islogin = false;
			pm = null;
		
		}
		

}
