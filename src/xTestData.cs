/*
 * Feeds canned JSON replies straight into the xSocialMonitor callbacks for login, logout, user
 * info, friend list and sharing, so those flows can run without a live service. Every reply
 * reports result 1, and the login reply echoes the requested type into its msg.
 */
using UnityEngine;

public class xTestData{
	
	public xTestData(){
	}
	
	public static void exLoginIn(string type)
	{
		string debug = "{\"result\":\"1\",\"msg\":{ \"id\":\"1111\" ,\"name\":\"AAAA\" ,\"headurl\":\"http://images.example/avatar/180/0\" , " +
			"\"gender\":\"male\" ,\"type\":\""+ type +"\"  }}";
		xTestData.getMonitor().LoginInBack(debug);
	}
	
	public static void exLogout()
	{
		string debug = "{\"result\":\"1\"}";
		xTestData.getMonitor().LogoutBack(debug);
    }
	
	public static void exLoadUserInfo()
	{
		string debug = "{\"result\":\"1\",\"msg\":{ \"id\":\"1111\" ,\"name\":\"AAAA\" ,\"headurl\":\"http://images.example/avatar/180/0\" , " +
			"\"gender\":\"male\" ,\"type\":\"1\"  }}";
		xTestData.getMonitor().LoadUserInfoBack(debug);
    }

	public static void exLoadUserFriendList()
	{
		string debug = "{\"result\":\"1\"}";
		xTestData.getMonitor().LoadUserFriendListBack(debug);
    }
	
	// type= Weibo or Facebook
	public static void exShareInfo(string type , string content , string imageUrl)
	{
		string debug = "{\"result\":\"1\"}";
		Debug.Log("----exShareInfo-----"+ type +"------" + content +"------------"+ imageUrl +"-----------" );
		xTestData.getMonitor().ShareInfoBack(debug);
	}
	
	public static xSocialMonitor getMonitor()
	{
		// Find returns null when no active object is named _IOSDoor, and the GetComponent call
		// then throws.
		GameObject door = GameObject.Find("_IOSDoor");
		return door.GetComponent<xSocialMonitor>();
	}

	private void _debug(){
	}
}
