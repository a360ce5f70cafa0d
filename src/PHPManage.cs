using UnityEngine;
using System.Collections;
using LitJson;

#if MOBA
using JsonFx.Json;
#endif

public class PHPManage : MonoBehaviour
{
	
		public bool makePersistent = true;
		private string action = string.Empty;
		private string url = string.Empty;
		
		private   static string exUrl= GlobelMember.serverController.baseUrl;
		
		
		void Awake()
		{
		}

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
		
		
		
		private void  phpRequest()
		{			
		}
		
		 public void addUser(xPlayerModel user)
		{	
			StartCoroutine(addUserAction(user));
		}
		
		public IEnumerator addUserAction(xPlayerModel user)
		{	
			string action = "addUser";
			string url = exUrl + action;
			
			WWWForm wform = new WWWForm();
			wform.AddField("user_id", user.id);
			wform.AddField("token", "xxxx");
			wform.AddField("sns_type", "xxxx");
			wform.AddField("name", user.name);
			wform.AddField("gender", user.gender);
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
		}
		
		
		
		//下载多个人
		public void downloadMuliRecord(string users, string maps)
		{	
			StartCoroutine(downloadMuliAction(users, maps));
		}
		
		public IEnumerator downloadMuliAction(string users, string maps)
		{	
			Debug.Log("----downloadMuliAction----w.text--");
			string action = "downloadMuli";
			string url = exUrl + action;
			
			WWWForm wform = new WWWForm();
			wform.AddField("users", users);
			wform.AddField("maps", maps);
			WWW w = new WWW(url, wform);
			yield return w;
			
			if (!string.IsNullOrEmpty(w.error))
			{
				Debug.Log("----------downloadMuliAction---------w.error----------" + w.error);
				yield break;
			}
			
			Debug.Log("----downloadMuliAction----w.text--" + w.text);
			ModelSocialFriend.SaveFriendRecord(w.text);
			analyzeAndSaveFriendData_byMap(w.text);
		}
		
		
		public void requestAction()
		{			
			StartCoroutine("JumpScene");
			
		}
		
		
		public IEnumerator JumpScene()
		{			
			action = "sleep";
			url = exUrl + action;
			
			WWW w = new WWW(url);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
		}
		
		
		
		public static IEnumerator addUserAction(ModelSocialUser user)
		{	
			string action = "addUser";
			string url = exUrl + action;
			
			WWWForm wform = new WWWForm();
			wform.AddField("user_id", user.id);
			wform.AddField("token", user.token);
			wform.AddField("sns_type", user.getSocialType());
			wform.AddField("name", user.name);
			wform.AddField("gender", user.gender);
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
		}
		
		public static IEnumerator addUserAction(string user_id, string name, string gender, string token, SocialType type)
		{	
			string action = "addUser";
			string url = exUrl + action;
			string strType;
			if (type == SocialType.Facebook)
			{
				strType = "facebook";
			}
			else
			{
				strType = "sina";
			}
			
			
			WWWForm wform = new WWWForm();
			wform.AddField("user_id", user_id);
			wform.AddField("token", token);
			wform.AddField("sns_type", strType);
			wform.AddField("name", name);
			wform.AddField("gender", gender);
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
		}
		
		public static IEnumerator addUserAction(string user_id, string token, SocialType type)
		{	
			string action = "addUser";
			string url = exUrl + action;
			string strType;
			if (type == SocialType.Facebook)
			{
				strType = "facebook";
			}
			else
			{
				strType = "sina";
			}
			
			
			WWWForm wform = new WWWForm();
			wform.AddField("user_id", user_id);
			wform.AddField("token", token);
			wform.AddField("sns_type", strType);
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
		}
		
	
		
		public IEnumerator downloadMuliAction(LitJson.JsonWriter jwUser, LitJson.JsonWriter jwMap)
		{	
			string action = "downloadMuli";
			string url = exUrl + action;
			
			WWWForm wform = new WWWForm();
			wform.AddField("users", jwUser.ToString());
			wform.AddField("maps", jwMap.ToString());
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
			
			RecordFriend.LoadFriend(w.text);
		}
		
		
		
		
		//留言板
		public IEnumerator getMessageAction()
		{	
			action = "getMessage";
			url = exUrl + action;
			//测试数据
			string user_id = "C1";
			string game_id = "y3";
			
			
			WWWForm wform = new WWWForm();
			wform.AddField("user_id", user_id);
			wform.AddField("game_id", game_id);
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
		}
		
	
		
		public static IEnumerator setMessageAction(phpInvateMan iman)
		{
			string action = "setMessage";
			string url = exUrl + action;
			
			string postText = JsonMapper.ToJson(iman);
			
			
			WWWForm wform = new WWWForm();
			wform.AddField("text", postText);
			WWW w = new WWW(url, wform);
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				yield break;
			}
			
			yield return null;
		}
		
		
		public void uploadXMLAction()
		{
			
		}
		
		
		public void downloadAction()
		{
			
		}
		
		
		
		//解析得到数据，保存朋友的数据
		public void analyzeAndSaveFriendData(string jsonInfo)
		{	
			string userID = LocalUserInfo.getID();
			
			JsonData mydata = JsonMapper.ToObject(jsonInfo);
			if ((string)mydata["result"] == "true")
			{
				JsonData output = mydata["output"];
				for (int i = 0; i < output.Count; i++)
				{
					JsonData records = output[i]["record"];
					
					string friendId = (string)output[i]["user_id"];
					IODataFriend.saveFriendsID(friendId, userID);
					for (int j = 0; j < records.Count; j++)
					{
						string game_id = (string)records[j]["game_id"];
						
						XmlIO.SaveXML((string)records[j]["content"], "/Record/" + friendId, game_id);
						
						IODataFriend.saveFriendsData(friendId, userID, game_id);
					}
				}
				
				IODataFriend.log("---------userID---------" + userID);
			}
		}
		
		
		private static string getRecordData()
		{
			return "{\"result\":\"true\",\"message\":\"xx\", \"output\": [ {\"user_id\":\"A1\" , \"record\":[ { \"game_id\" :\"el1\" , \"content\": \"xxxxx\"}, { \"game_id\" :\"el2\" , \"content\": \"xxxxx\"} ]    } , {\"user_id\":\"A2\" , \"record\":[ { \"game_id\" :\"el3\" , \"content\": \"xxxxx\"}, { \"game_id\" :\"el4\" , \"content\": \"xxxxx\"} ]    }	]}";
		}
		
		//解析按地图返回的数据，保存朋友的录像 Record/<user_id>/<game_id>
		public void analyzeAndSaveFriendData_byMap(string jsonInfo)
		{
			JsonData mydata = JsonMapper.ToObject(jsonInfo);
			if ((string)mydata["result"] == "true")
			{
				JsonData output = mydata["output"];
				for (int i = 0; i < output.Count; i++)
				{
					JsonData records = output[i]["record"];
					
					string game_id = (string)output[i]["game_id"];
					for (int j = 0; j < records.Count; j++)
					{
						// A friend without a record on this map comes as false.
						if (records[j]["content"].ToString() != "False")
						{
							XmlIO.SaveXML(records[j]["content"].ToString(), "/Record/" + records[j]["user_id"].ToString(), game_id);
						}
					}
				}
			}
		}
		
		//伪数据
		private static string getFriendRecord()
		{
			
			return "{\"result\":\"true\",\"message\":\"\",\"output\":[{\"game_id\":\"el1\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el2\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el3\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el4\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el5\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]}]}";
			
		}
		
}
