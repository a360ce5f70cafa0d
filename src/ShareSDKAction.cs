/*
 * `ShareSDKCenter` runs social login against the Weibo API and Graph API. Its overloads take or
 * parse uid, token and expiry, store the `IOSDoor` as `parentMono` because this class cannot start
 * coroutines itself, then fetch the profile, save it through `ModelUser.saveInfo`, and fetch the
 * friend list. Friend-list responses go to `IOSDoor`'s parsers, which fill
 * `ModelUser.FriendsInfo`. The returned user-id array, plus the next five map ids, is sent to
 * `PHPManage.downloadMuliAction`. When a request reports an error, its coroutine ends without a
 * further step.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class ShareSDKCenter{
	/// <summary>
	/// Set by each `Token` overload and by `getFriendListWeb` before any coroutine starts.
	/// `getUserInfo_weibo`, `getUserInfo_facebook` and the friend-list coroutines start follow-up
	/// coroutines on it, so it must be set before they run.
	/// </summary>
	public IOSDoor parentMono;
	public ShareSDKCenter () {
	}
	
	public void TokenWeibo(IOSDoor parent ,string user_id,string token, string expires_in){
		parentMono =parent;
		parent.StartCoroutine(getUserInfo_weibo(user_id,token,expires_in));
		
	}
	
	/// <summary>
	/// Reads string values at `access_token`, `uid` and `expires_in`, the same keys as `IOSDoor`'s
	/// sample strings; a non-string value makes the cast throw.
	/// </summary>
	public void TokenWeibo(IOSDoor parent,string resString){
        JsonData jd =  JsonMapper.ToObject(resString);
		parentMono =parent;
		string token =(string)jd["access_token"];
		string user_id = (string) jd["uid"];
		string expires_in = (string)jd["expires_in"];
		parent.StartCoroutine(getUserInfo_weibo(user_id,token,expires_in));
	}
	
	/// <summary>
	/// Starts the image fetch, the server update and the friend-list fetch one after another
	/// without waiting, so nothing orders their completion.
	/// </summary>
	public void TokenWeibo(IOSDoor parent){
		parentMono = parent;
		string token ="YOUR_WEIBO_ACCESS_TOKEN_8";
		string user_id ="1000000001";
		parent.StartCoroutine(UpdateUserImage_Weibo(user_id,token));
		updateUserInfoToServer(user_id,token,SocialType.Weibo);
		parentMono.StartCoroutine(getFirendsListWeb_Weibo(user_id,token));
	}
	
	public void TokenFacebook(IOSDoor parent,String resString){
        JsonData jd =  JsonMapper.ToObject(resString);
		parentMono =parent;
		string token =(string)jd["access_token"];
		string user_id = (string) jd["uid"];
		string expires_in = (string)jd["expires_in"];
		parent.StartCoroutine(getUserInfo_facebook(user_id,token,expires_in));
	}
	
	public void TokenFacebook(IOSDoor parent, string user_id,string token, string expires_in){
		parentMono =parent;
		parent.StartCoroutine(getUserInfo_facebook(user_id,token,expires_in));
	}
	
	
	/// <summary>
	/// On success, builds the picture URL from the returned id and maps gender to 1 for "m" or
	/// "male" and 0 otherwise ("female" gives 0). It saves the user before starting the friend-list
	/// fetch.
	/// </summary>
	public IEnumerator getUserInfo_facebook(string user_id,string token,string expires_in){
		string url = "https://graph.facebook.com/"+user_id;
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
		}else{
			JsonData jd =  JsonMapper.ToObject(w.text);
			
			string imageURL ="https://graph.facebook.com/"+ (string) jd["id"] +"/picture?type=normal";
			//添加 当前用户 到 本地 去， 并且保存到 数据库
			LocalUserInfo user =new LocalUserInfo();
			string name = (string)jd["username"];
			string gender =(string)jd["gender"];
			int g =0;
			if(gender =="m" || gender =="male"){
				g =1;
			}else{
				g=0;
			}
			ModelUser.saveInfo(user_id,name,imageURL,token,expires_in,g,SocialType.Facebook);
			parentMono.StartCoroutine(getFirendsListWeb_Facebook(user_id,token));
		}
	}
	
	
	
	public void TokenFacebook(IOSDoor parent){
		parentMono =parent;
		string token ="YOUR_FACEBOOK_ACCESS_TOKEN_3";
		string user_id ="100000000000001";
		parent.StartCoroutine(UpdateUserImage_Facebook(user_id,token));
		updateUserInfoToServer(user_id,token,SocialType.Facebook);
	}
	
	
	public IEnumerator UpdateUserImage_Weibo(string user_id,string token){
		
		string url = "https://api.weibo.com/2/users/show.json?access_token="+token+"&uid="+user_id;
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
		}else{
			JsonData jd =  JsonMapper.ToObject(w.text);
			
		}
	}
	
	
	/// <summary>
	/// After saving locally, starts the server add-user call, which gets the raw gender string, and
	/// the friend-list fetch side by side.
	/// </summary>
	public IEnumerator getUserInfo_weibo(string user_id,string token,string expires_in){
			string url = "https://api.weibo.com/2/users/show.json?access_token="+token+"&uid="+user_id;

			WWW w = new WWW(url);
			yield return w;
			if(!string.IsNullOrEmpty(w.error)){
			}else{
				JsonData jd =  JsonMapper.ToObject(w.text);
				string name = (string)jd["name"];
				string gender =(string)jd["gender"];
				string imageUrl =(string)jd["avatar_large"];
				int g =0;
				if(gender =="m" || gender =="male"){
					g =1;
				}else{
					g=0;
				}
				ModelUser.saveInfo(user_id,name,imageUrl,token,expires_in,g,SocialType.Weibo);
				parentMono.StartCoroutine(PHPManage.addUserAction(user_id,name,gender,token,SocialType.Weibo));
				parentMono.StartCoroutine(getFirendsListWeb_Weibo(user_id,token));
			}
	}
	
	
	
	
	//获得 朋友列表，并且 获得 这些朋友的 信息
	 public void getFriendListWeb(string user_id,string token,SocialType type,IOSDoor door){
		parentMono = door;
		if(type == SocialType.Facebook){
			door.StartCoroutine(getFirendsListWeb_Facebook(user_id,token));
		}else if(type == SocialType.Weibo){
			door.StartCoroutine(getFirendsListWeb_Weibo(user_id,token));
		}
	}
	
	
	/// <summary>
	/// Writes id, username and gender from the response into `PlayerPrefs` through `LocalUserInfo`.
	/// </summary>
	public IEnumerator UpdateUserImage_Facebook(string user_id,string token ){
		string url = "https://graph.facebook.com/"+user_id;
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
		}else{
			JsonData jd =  JsonMapper.ToObject(w.text);
			//添加 当前用户 到 本地 去， 并且保存到 数据库
			LocalUserInfo user =new LocalUserInfo();
			user.id =(string) jd["id"];
			user.name = (string)jd["username"];
			user.gender =(string)jd["gender"];
			string imageURL ="https://graph.facebook.com/"+ (string) jd["id"] +"/picture?type=normal";
		}
	}
	
	
	private void getFirendsList(string user_id,string token ,SocialType type){
		if(type  == SocialType.Facebook){
			parentMono.StartCoroutine(getFirendsListWeb_Facebook(user_id,token));
		}else{
			parentMono.StartCoroutine(getFirendsListWeb_Weibo(user_id,token));
		}
	}
	
	/// <summary>
	/// Requests the mutual-friend list. User ids come from `doFriendInfo_weibo`, which also refills
	/// `ModelUser.FriendsInfo`, and map ids come from `getNextFiveFriendList_social`.
	/// </summary>
	private IEnumerator getFirendsListWeb_Weibo(string user_id, string token){
		string url = "https://api.weibo.com/2/friendships/friends/bilateral.json?access_token="+token+"&uid="+user_id;
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
		}else{
			JsonWriter  jwUser = parentMono.doFriendInfo_weibo(w.text);
			JsonWriter  jwMap =new JsonWriter();
			jwMap.WriteArrayStart();
			foreach(string str in GlobelMember.map.getNextFiveFriendList_social()){
				jwMap.Write(str);
			}
			jwMap.WriteArrayEnd();
			PHPManage pm = new PHPManage();
			parentMono.StartCoroutine(pm.downloadMuliAction(jwUser,jwMap));
		}
	}
	
	
	private IEnumerator getFirendsListWeb_Facebook(string user_id, string token){
		string url= "https://graph.facebook.com/"+ user_id+ "/friends?fields=gender,name,username&access_token="+ token;
		WWW w = new WWW(url);
		yield return w;
		if(!string.IsNullOrEmpty(w.error)){
		}else{
			JsonWriter jwUser = parentMono.doFriendInfo_facebook(w.text);
			JsonWriter jwMap =new JsonWriter();
			jwMap.WriteArrayStart();
			foreach(string str in GlobelMember.map.getNextFiveFriendList_social()){
				jwMap.Write(str);
			}
			jwMap.WriteArrayEnd();
			PHPManage pm = new PHPManage();
			parentMono.StartCoroutine(pm.downloadMuliAction(jwUser,jwMap));
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Uses the three-argument `addUserAction` overload, without name or gender.
	/// </summary>
	private void updateUserInfoToServer(string user_id,string token,SocialType type){
		parentMono.StartCoroutine(PHPManage.addUserAction(user_id,token,type));
	}
	
	
	/// <summary>
	/// Only a `loginType` of exactly "facebook" selects Facebook; any other string selects Weibo.
	/// The in-game login flag is set before the info is saved.
	/// </summary>
	public void updateUserInfo(string resString){
        JsonData jd =  JsonMapper.ToObject(resString);
		string token =(string)jd["access_token"];
		string user_id = (string) jd["uid"];
		string expires_in = (string)jd["expires_in"];
		string loginType =(string)jd["loginType"];
		SocialType type;
		if(loginType =="facebook"){
			type = SocialType.Facebook;
		}else{
			type =SocialType.Weibo;
		}
		ModelUser.isLoginInGame3D =true;
		ModelUser.saveInfo(user_id,token,expires_in,type);
	}
	
	
	/// <summary>
	/// For Facebook, returns the picture URL directly; for any other type, returns the user-show
	/// request URL built from the token and uid.
	/// </summary>
	public static string getUserImageUrl(SocialType type ,string uid,string token){
		string url =string.Empty;
		if(type == SocialType.Facebook){
			url = "https://graph.facebook.com/"+uid+"/picture?type=normal"; 
		}else{
			url = "https://api.weibo.com/2/users/show.json?access_token="+token+"&uid="+uid;
		}
		return url;
	}
	
	
	
	
}

public class SocialDataCenter{
	public static bool isLogin=false;
	public static string uid=null;
	public static string token=null;
	public static SocialType type;
	public static int curIndex =0;
	public static int maxIndex;
}
