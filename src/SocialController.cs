/*
 * Handles login results for Facebook and Weibo. Each token callback parses a JSON token and starts
 * a coroutine that fetches the user's profile, saves it locally and registers it with the game
 * server through PHPManage. The coroutine then fetches the friend list, whose ids are passed to a
 * multi-download call. The controller also asks the game server for its time, and timeCallback
 * compares that time with the last login to decide whether to show the daily-login dialog.
 * Coroutines are stopped when the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class SocialController : MonoBehaviour
{
		ModelSocialFriend _myfriend;
		GameStarMenuUI _starMenu;
		public GameObject go_parent;

		// Use this for initialization
		void Start()
		{
		}

		void OnDestroy()
		{
				StopAllCoroutines();
		}

		/// <summary>
		/// Runs shareSDK_Share_updateInfo on a fixed JSON string shaped like a sina token callback.
		/// </summary>
		void Startxxxx()
		{
				//test触发

				string resString = "{\"access_token\":\"YOUR_ACCESS_TOKEN\",\"uid\":\"1000000000\",\"expires_in\":\"2014-03-05 19:00:03 +0000\",\"loginType\":\"sina\"}";
				shareSDK_Share_updateInfo(resString);
		}

		/// <summary>
		/// Fetches the profile without loading the head image; a loginType other than facebook or
		/// sina starts no fetch, yet the in-game login flag is still set.
		/// </summary>
		private void shareSDK_Share_updateInfo(string resString)
		{
				ModelSocialToken user = ReadFileTool.JsonToClass<ModelSocialToken>(resString);
				
				if (user.loginType == "facebook") {
						StartCoroutine(getUserInfo_facebook(user, false));
				} else if (user.loginType == "sina") {
						StartCoroutine(getUserInfo_weibo(user, false));
				}
				ModelSocialUser.isLoginInGame3D = true;
		}

		//第三方调用回调
		public void shareSDK_getToken_FaceBook(string resString)
		{
				ModelSocialToken user = ReadFileTool.JsonToClass<ModelSocialToken>(resString);
				StartCoroutine(getUserInfo_facebook(user, true));

				// The time request runs alongside the profile coroutine, so daily-login handling
				// does not wait for the profile.
				GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, timeCallback);
		}

		public void shareSDK_getToken_weibo(string resString)
		{
				ModelSocialToken userWB = ReadFileTool.JsonToClass<ModelSocialToken>(resString);

				StartCoroutine(getUserInfo_weibo(userWB, true));

				GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, timeCallback);
		}

		//----------------
		public ModelSocialFriend MyfriendList {
				get {
						if (_myfriend == null) {
								_myfriend = new ModelSocialFriend();
						}
						return _myfriend;
				}
		}

		/// <summary>
		/// The start-menu panel must exist in the scene when this is first read.
		/// </summary>
		GameStarMenuUI starMenu {
				get {
						if (_starMenu == null) {
								_starMenu = GameObject.Find("Panel  Start Menu new").GetComponent<GameStarMenuUI>();
						}
						return _starMenu;
				}
		}

		public void updateUserInfo(string resString)
		{
				Dictionary<string, object> backDic = JsonReader.Deserialize<Dictionary<string, object>>(resString);

				ModelSocialUserType loginType;

				// Any loginType other than facebook is stored as Weibo, but the friend list is
				// loaded only for facebook or sina.
				string loginTypeStr = (string)backDic["loginType"];
				if (loginTypeStr == "facebook") {
						loginType = ModelSocialUserType.facebook;

				} else if (loginTypeStr == "sina") {
						loginType = ModelSocialUserType.weibo;
				} else {
						loginType = ModelSocialUserType.weibo;
				}

				Debug.Log("-------updateUserInfo-----" + loginType);
				ModelSocialUser.isLoginInGame3D = true;
				ModelSocialUser user = new ModelSocialUser();
				// The casts require uid, access_token and expires_in to be present as JSON
				// strings; a missing key throws.
				user.id = (string)backDic["uid"];
				user.token = (string)backDic["access_token"];
				user.expires_in = (string)backDic["expires_in"];

				user.type = loginType;

				ModelSocialUser.saveInLocal_InGame(user);
				StartCoroutine(PHPManage.addUserAction(user));

				if (loginTypeStr == "facebook") {
						StartCoroutine(loadFriendList_facebook(user));
				} else if (loginTypeStr == "sina") {
						StartCoroutine(loadFriendList_weibo(user));
				}
		}

		//不再登录登录
		public void TokenFacebook(ModelSocialToken token)
		{
				StartCoroutine(getUserInfo_facebook(token, true));
		}

		public void TokenWeibo(ModelSocialToken token)
		{
				StartCoroutine(getUserInfo_weibo(token, true));
		}


		public void getFriendListWeb(ModelSocialUser user)
		{
				if (user.getLoginType() == ModelSocialUserType.facebook) {
						StartCoroutine(loadFriendList_facebook(user));
				} else if (user.getLoginType() == ModelSocialUserType.weibo) {
						StartCoroutine(loadFriendList_weibo(user));
				}
		}


		public IEnumerator getUserInfo_weibo(ModelSocialToken token, bool isLoadImage)
		{
				// Profile fields come from the Weibo user response: id, name, avatar_large and
				// gender.
				string url = "https://api.weibo.com/2/users/show.json?access_token=" + token.access_token + "&uid=" + token.uid;
				WWW w = new WWW(url);
				yield return w;
				if (!string.IsNullOrEmpty(w.error)) {
						Debug.Log("---getUserInfo_weibo--error--" + w.error);

				} else {
						Dictionary<string, object> userBack = JsonReader.Deserialize<Dictionary<string, object>>(w.text);

						ModelSocialUser user = new ModelSocialUser();
						user.type = ModelSocialUserType.weibo;
						user.id = ReadFileTool.getKey(userBack, "id").ToString();
						user.name = ReadFileTool.getKey(userBack, "name").ToString();
						user.imageUrl = ReadFileTool.getKey(userBack, "avatar_large").ToString();
						user.gender = ReadFileTool.getKey(userBack, "gender").ToString();
						user.token = token.access_token;
						user.expires_in = token.expires_in;

						// After a successful fetch the order is: save locally, optionally push the
						// image to the menu, register with the server, then load the friend list.
						ModelSocialUser.saveInLocal(user);

						if (isLoadImage) {
								starMenu.FeedBack_weibo(user.imageUrl, user.id);
						}

						StartCoroutine(PHPManage.addUserAction(user));

						StartCoroutine(loadFriendList_weibo(user));

						// The server-time check runs only while the start menu is in the scene.
						if (GameObject.Find("Panel  Start Menu new") != null) {
								GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, timeCallback);
						}
				} 
		}


		public IEnumerator loadFriendList_weibo(ModelSocialUser user)
		{
				string url = "https://api.weibo.com/2/friendships/friends/bilateral.json?access_token=" + user.token + "&uid=" + user.id;
				WWW w = new WWW(url);
				yield return w;
				// On an error nothing is sent.
				if (!string.IsNullOrEmpty(w.error)) {

				} else {

						//发送列表
						string idlist = MyfriendList.dealFriendText_weibo(w.text);
						string maplist = MyfriendList.getNextFiveMap();
						
						PHPManage pm = new PHPManage();
						// idlist maplist
						StartCoroutine(pm.downloadMuliAction(idlist, maplist));

				}
		}


		//----------------------

		public IEnumerator getUserInfo_facebook(ModelSocialToken token, bool isLoadImage)
		{

				string url = "https://graph.facebook.com/" + token.uid;

				WWW w = new WWW(url);
				yield return w;
				if (!string.IsNullOrEmpty(w.error)) {

				} else {

						Debug.Log("----getUserInfo_facebook---- " + w.text);

						Dictionary<string, object> userBack = JsonReader.Deserialize<Dictionary<string, object>>(w.text);

						// Facebook profiles take the id from the token rather than from the
						// response, and the picture address is built from that id.
						ModelSocialUser user = new ModelSocialUser {
								type = ModelSocialUserType.facebook,
								id = token.uid,
								name = ReadFileTool.getKey(userBack, "username").ToString(),
								imageUrl = "https://graph.facebook.com/" + token.uid + "/picture?type=normal",
								gender = ReadFileTool.getKey(userBack, "gender").ToString(),
								token = token.access_token,
								expires_in = token.expires_in
						};
						ModelSocialUser.saveInLocal(user);

						if (isLoadImage) {
								starMenu.FeedBack_facebook(user.imageUrl, user.id);
						}

						StartCoroutine(PHPManage.addUserAction(user));

						StartCoroutine(loadFriendList_facebook(user));

						//ui 通知
						if (GameObject.Find("Panel  Start Menu new") != null) {
								GlobalManager.instance.wwwServer.callServer(GlobalConfig.SERVER + GlobalConfig.TIME_URL, timeCallback);
						}	
				}

		}



		IEnumerator loadFriendList_facebook(ModelSocialUser user)
		{

				// Requests gender, name and username for each friend, using the user's token.
				string url = "https://graph.facebook.com/" + user.id + "/friends?fields=gender,name,username&access_token=" + user.token;
				WWW w = new WWW(url);
				yield return w;
				if (!string.IsNullOrEmpty(w.error)) {

				} else {

						Debug.Log("---getFirendsList--" + w.text);

						//发送列表
						string idlist = MyfriendList.dealFriendText_facebook(w.text);
						string maplist = MyfriendList.getNextFiveMap();

						Debug.Log("---getFirendsList--idlist--" + idlist);
						Debug.Log("---getFirendsList--maplist--" + maplist);

						PHPManage pm = new PHPManage();
						// idlist maplist
						StartCoroutine(pm.downloadMuliAction(idlist, maplist));
				}
		}


		/// <summary>
		/// Saves a downloaded head image as a PNG in the per-user file, replacing any earlier file;
		/// on a download error nothing is written.
		/// </summary>
		IEnumerator loginEvent(string imageURL, string userID)
		{
				WWW headimage = new WWW(imageURL);
				yield return headimage;
				if (!string.IsNullOrEmpty(headimage.error)) {
				} else {
						string path = getFilePath(userID);
						
						if (File.Exists(path)) {
								File.Delete(path);
						}

						byte[] byt = headimage.texture.EncodeToPNG();
						File.WriteAllBytes(path, byt);
				}
		}

		private string getFilePath(string userID)
		{
				// Creates the user folder under persistentDataPath when it is missing, so a path
				// returned from here can be written to directly.
				string p = Application.persistentDataPath + "/user/";

				if (!Directory.Exists(p))
						Directory.CreateDirectory(p);

				p = p + userID + ".png";
				return p;
		}

		private void timeCallback(WWW www)
		{
				// Returns without action on a network error, an empty body or JSON that
				// deserializes to null.
				if (www.error != null) {
						return;
				}
				if (www.text != null) {

						//获取时间后，先判断是否更换登录，再生成daily活动

						string text = www.text;

						Dictionary<string ,object> dic = null;
						if (!string.IsNullOrEmpty (text)) {

							dic = JsonReader.Deserialize<Dictionary<string ,object>> (text);

						}
						if (dic == null) {
							return;
						}

						// The server sends the time as a Unix timestamp string under the time key.
						string t = dic["time"].ToString();
						DateTime dt = TimeUtil.GetTimeDateByUnixString(t);

						DateTime lastDt = GlobalManager.instance.playerInfoController.GetLastLoginTime();

						TimeSpan ts = dt - lastDt;

						// Hours left until midnight of the last login day. A last login at 22:30
						// gives 1.5, and a server time 10 hours later gives 10 - 1.5 = 8.5, which
						// falls in the first window.
						float hour = 24 - (float)lastDt.TimeOfDay.TotalHours; 

						// A positive value means the server time has passed the midnight after the
						// last login day, so a new day has begun; a login later on the same day
						// shows nothing.
						if(ts.TotalHours - hour >0)
						{
							// Less than 24 hours past that midnight means the very next day.
							// Otherwise at least one day was skipped and ResetLoginTime runs
							// before the dialog: 40 hours after a 22:30 login gives 40 - 1.5 =
							// 38.5, which takes the reset branch.
							if(ts.TotalHours - hour < 24)
							{
								GameObject go = GameObject.Find("Panel  Start Menu new");
								GlobalManager.instance.dialogController.showDailyLogin (go);
								// The new time is stored in both branches, so the dialog appears
								// once per day.
								GlobalManager.instance.playerInfoController.SetLastLoginTime(dt);
							}
							else
							{
								GlobalManager.instance.playerInfoController.ResetLoginTime();
								GameObject go = GameObject.Find("Panel  Start Menu new");
								GlobalManager.instance.dialogController.showDailyLogin (go);
								GlobalManager.instance.playerInfoController.SetLastLoginTime(dt);
							}
						}
				}
		}
}
