/*
 * Connects social login data and store purchases to the game's shared models. Friend-list JSON
 * from the Weibo or Graph API is turned into `ModelFriend` entries in the shared
 * `ModelUser.FriendsInfo` list, plus a JSON array of friend ids. `ShareSDKCenter`'s friend-list
 * coroutines call `doFriendInfo_weibo` or `doFriendInfo_facebook`, then send that id array,
 * together with map ids, to `PHPManage.downloadMuliAction`. Purchase results go to the shop
 * controller and the global event controller. The private helpers return fixed JSON strings in the
 * same shapes that the parsers and `ShareSDKCenter` read.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class IOSDoor : MonoBehaviour {
	/// <summary>
	/// Cache for `starMenu`, filled on first read.
	/// </summary>
	private GameStarMenuUI _starMenu;
	private ModelSocialFriend _myfriend;
	private void Awake()
	{
	
	}
	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// Finds the panel by its exact name, including the double space, on first read. Unity's ==
	/// null also holds for a destroyed object, so the lookup runs again after destruction. If no
	/// object has that name, `Find` returns null and `GetComponent` throws.
	/// </summary>
	public GameStarMenuUI starMenu {
		get{
			if(_starMenu ==null){
				_starMenu =GameObject.Find("Panel  Start Menu new").GetComponent<GameStarMenuUI> ();
			}
			return _starMenu;
		}
	}
	/// <summary>
	/// Creates one `ModelSocialFriend` on first read and returns that same instance afterwards.
	/// </summary>
	public ModelSocialFriend MyfriendList{
		get{
			if(_myfriend ==null){
				_myfriend = new ModelSocialFriend();
			}
			return _myfriend;
		}
	}

	/// <summary>
	/// Resets the map state first, then passes Weibo sample entry 3 to
	/// `SocialController.shareSDK_getToken_weibo`, so the login runs against cleared map data.
	/// </summary>
	private void click_testlogin(){
		GlobelMember.map.reset();
		string resString =getTestDataByWeibo(3);
		SocialController socialController =GetComponent<SocialController>();
		socialController.shareSDK_getToken_weibo (resString);
	}
	
	/// <summary>
	/// Returns a fixed JSON object with the string keys `access_token`, `uid` and `expires_in` for
	/// ids 1 to 5, and an empty string for any other id. These are the keys that the `TokenWeibo`
	/// and `TokenFacebook` string overloads read.
	/// </summary>
	private string getTestDataByFacebook(int id){
		string res =string.Empty;
		if(id ==1){
			res ="{\"access_token\":\"YOUR_FACEBOOK_ACCESS_TOKEN_1\",\"uid\":\"100000000000001\",\"expires_in\":\"2014-01-24 07:19:29 +0000\"}";
		}else if(id ==2){
			res ="{\"access_token\":\"YOUR_FACEBOOK_ACCESS_TOKEN_2\",\"uid\":\"100000000000002\",\"expires_in\":\"2014-01-24 08:54:29 +0000\"}";
		}else if(id ==3){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_6\",\"uid\":\"1000000003\",\"expires_in\":\"2013-11-26 18:59:58 +0000\"}";
		}else if(id ==4){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_7\",\"uid\":\"1000000004\",\"expires_in\":\"2013-11-26 19:00:00 +0000\"}";
		}else if(id ==5){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_3\",\"uid\":\"1000000005\",\"expires_in\":\"2013-11-26 18:59:59 +0000\"}";
		}
		return res;
	}
	
	
	/// <summary>
	/// Same scheme as above: ids 1 to 5 map to fixed JSON strings, and any other id yields an empty
	/// string.
	/// </summary>
	private string getTestDataByWeibo(int id){
		string res =string.Empty;
		if(id ==1){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_1\",\"uid\":\"1000000001\",\"expires_in\":\"2014-02-25 19:00:05 +0000\"}";
		}else if(id ==2){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_2\",\"uid\":\"1000000002\",\"expires_in\":\"2014-02-25 19:00:05 +0000\"}";
		}else if(id ==3){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_3\",\"uid\":\"1000000005\",\"expires_in\":\"2014-02-25 19:00:04 +0000\"}";
		}else if(id ==4){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_4\",\"uid\":\"1000000006\",\"expires_in\":\"2014-02-25 19:00:03 +0000\"}}";
		}else if(id ==5){
			res ="{\"access_token\":\"YOUR_WEIBO_ACCESS_TOKEN_5\",\"uid\":\"1000000007\",\"expires_in\":\"2014-02-25 18:59:57 +0000\"}";
		}
		return res;
	}

	private void testF(ModelFriend mf){
	}
	
	/// <summary>
	/// Linear scan that returns the first `ModelFriend` whose `uid` equals `id`, or null when there
	/// is no match. It throws if `FriendsInfo` itself is null.
	/// </summary>
	private ModelFriend getFriendNameByID(String id){
		ModelFriend res =null;
		foreach(ModelFriend fr in ModelUser.FriendsInfo){
			if(id ==fr.uid){
				res =fr;
				break;
			}
		}
		return res;
	}

	/// <summary>
	/// Replaces the shared friend list with four generated entries. For example, i = 2 gives uid
	/// "uid2", name "name2", gender "gender2" and imageUrl "imageUrl2".
	/// </summary>
	private void getTestFriendData(){
		ModelUser.FriendsInfo = new List<ModelFriend>();
		for(int i=0;i<4;i++){
			ModelFriend mf = new ModelFriend();
			mf.uid ="uid" +i;
			mf.name ="name"+i;
			mf.gender ="gender"+i;
			mf.imageUrl ="imageUrl"+i;
			ModelUser.FriendsInfo.Add(mf);
		}
	}
	
	/// <summary>
	/// Credits the purchase through the shop controller before broadcasting the success event; both
	/// steps use the same iap id.
	/// </summary>
	private void completeTransaction(String iap_id){
		GlobalManager.instance.shopController.PayShopComplete(iap_id);

		GlobalManager.instance.globalEventController.SendBuyIosShopSucceedEvent(iap_id);
	}
	
	private void completeTransaction_failed(String iap_id){
		GlobalManager.instance.globalEventController.SendBuyIosShopLoseEvent(iap_id);
	}
	
	private void Weibo_Logout(){
	}
	
	/*
	 * bool isOutDate
	 */
	private void  weibo_outDate(String isOutDate){
	}
	
	/// <summary>
	/// Expects string values at `user_id` and `token`; LitJson's string cast throws on any other
	/// value type. Both values are stored through `IODataFriend` under "ID" and "Token" before the
	/// server add-user coroutine starts, which gets empty name and gender.
	/// </summary>
	private void weibo_addCurUserInfo(String jsonStr){
		JsonData jd =  JsonMapper.ToObject(jsonStr);	
		IODataFriend.saveUserID("ID",(String) jd["user_id"]);
		IODataFriend.saveUserID("Token", (String)jd["token"]);
		StartCoroutine(PHPManage.addUserAction((String) jd["user_id"],string.Empty,string.Empty,(String) jd["token"],SocialType.Weibo));
	}
	
	/// <summary>
	/// The `friendlist` argument is not read. The method builds two fixed arrays, four user ids and
	/// two map ids, and passes them to `downloadMuliAction` in the same user-then-map order that
	/// the `ShareSDKCenter` friend-list coroutines use.
	/// </summary>
	private void weibo_GetFriendlist(String friendlist){
		JsonWriter userinfo =new JsonWriter();
		userinfo.WriteArrayStart(); 
		userinfo.Write("BB");
		userinfo.Write("CC");
		userinfo.Write("DD1");
		userinfo.Write("EE1");
		userinfo.WriteArrayEnd();
		JsonWriter mapInfo =new JsonWriter();
		mapInfo.WriteArrayStart();
		mapInfo.Write("el1");
		mapInfo.Write("el222");
		mapInfo.WriteArrayEnd();
		PHPManage ph = new PHPManage();
		StartCoroutine(ph.downloadMuliAction(userinfo,mapInfo));
	}
	/// <summary>
	/// Copies `total_number` entries from the `ids` array as strings. With the `getFriendsInfo`
	/// sample, `total_number` 3 yields an array of three id strings. A count larger than the array
	/// length makes the indexing throw.
	/// </summary>
	public JsonWriter doFriendID(String friendlist){
		JsonData jd = JsonMapper.ToObject(friendlist);
		JsonWriter jw = new JsonWriter();
		jw.WriteArrayStart();
		for(int i=0;i< (int)jd["total_number"];i++){
			jw.Write(jd["ids"][i].ToString());
		}
		jw.WriteArrayEnd();
		return jw;
	}
	
	/// <summary>
	/// Replaces the shared friend list before parsing, so an exception partway through leaves it
	/// partly filled. For each of the `total_number` users, the id goes into the returned array and
	/// a friend entry takes name, gender and `avatar_large`.
	/// </summary>
	public  JsonWriter doFriendInfo_weibo(String  friendlist){
		ModelUser.FriendsInfo = new List<ModelFriend>();
		JsonData jd = JsonMapper.ToObject(friendlist);
		JsonWriter jw = new JsonWriter();
		jw.WriteArrayStart();
		for(int i=0;i< (int)jd["total_number"];i++){
			JsonData users =jd["users"][i];
			jw.Write(users["id"].ToString());
			ModelFriend mf =new ModelFriend();
			mf.uid =users["id"].ToString();
			mf.name = users["name"].ToString();
			mf.gender =users["gender"].ToString();
			mf.imageUrl =users["avatar_large"].ToString();
			ModelUser.FriendsInfo.Add(mf);
		}
		jw.WriteArrayEnd();
		return jw;
	}
	
	
	
	/// <summary>
	/// Takes the count from the length of the `data` array, since no count field is read. The image
	/// URL is built from the uid in the same form that `getUserImageUrl` uses for Facebook.
	/// </summary>
	public JsonWriter doFriendInfo_facebook(String  friendlist){
		ModelUser.FriendsInfo = new List<ModelFriend>();
		JsonData jd = JsonMapper.ToObject(friendlist);
		JsonWriter jw = new JsonWriter();
		jw.WriteArrayStart();
		for(int i=0;i< jd["data"].Count;i++){
			JsonData users =jd["data"][i];
			jw.Write(users["id"].ToString());
			ModelFriend mf =new ModelFriend();
			mf.uid =users["id"].ToString();
			mf.name = users["name"].ToString();
			mf.gender =users["gender"].ToString();
			mf.imageUrl ="https://graph.facebook.com/"+ mf.uid +"/picture?type=normal";
			ModelUser.FriendsInfo.Add(mf);
		}
		jw.WriteArrayEnd();
		return jw;
	}
	
	
	
	
	
	private String getUserToken(){
		String res = "{\"user_id\":\"YOUR_WEIBO_ACCESS_TOKEN_9\", \"token\":\"1000000003\" }";
		return res;
	}
	
	private String getUserInfo(){
		String res =  "{\"input\" : \"value\", \"output\" : \"result\"}";
		return res;
	}
	
	private String getFriendsInfo(){
		String res = "{ \"ids\": [ 1000000011,  1000000012,  1000000013  ], \"total_number\": 3}";
		return res;
	}
	
	/// <summary>
	/// Same shape that `RecordFriend.LoadFriend` parses: five game entries with empty record
	/// arrays, so `RecordFriend.isExitRecord` returns false for each of them.
	/// </summary>
	private String getEmptyFriendData(){
		string res = "{\"result\":\"true\",\"message\":\"\",\"output\":[{\"game_id\":\"el1\",\"record\":[]},{\"game_id\":\"el2\",\"record\":[]},{\"game_id\":\"el3\",\"record\":[]},{\"game_id\":\"el4\",\"record\":[]},{\"game_id\":\"el5\",\"record\":[]}]}";
		return res;
	}
	
	
	private void shareSDK_getToken_weibo(String resString){
		ShareSDKCenter ui;
	}
	
	private void shareSDK_getToken_FaceBook(String resString){
		ShareSDKCenter ui;
	}
	
	private void shareSDK_Share_updateInfo(string resString){
		ShareSDKCenter ui;
	}
	

}
/// <summary>
/// String fields named like keys of the Weibo user JSON; `avatar_large` is the key that
/// `doFriendInfo_weibo` reads.
/// </summary>
public class weiboUserInfo
{
    public string allow_all_act_msg;
    public string allow_all_comment;
    public string avatar_hd;
    public string avatar_large;
}
