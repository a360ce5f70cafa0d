/*
 * Static bridge that forwards login, logout, user info, friend list and share calls to the current
 * Android activity by Java method name. On any other platform each call does nothing. The methods
 * return nothing, and each call's result comes back to Unity through some other path.
 */
using UnityEngine;

	//手机和pc交互分离
	public class xSocialExchange
	{
		
	 
		#region 方法调用
	 
		public static void LoginIn(string type)
		{
			// The platform check keeps the AndroidJavaClass calls out of editor and other builds,
			// where they would fail.
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			 
				// currentActivity is the static field UnityPlayer exposes for the running
				// activity; the method named in Call must exist on that activity with matching
				// parameters.
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				// The type string is passed to Java as given.
				jo.Call("exLoginIn",type);
			}
		}
	 
		 
		
		
		public static void Logout()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			 
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("exLogout");
			}
		}
	 
		 
		
		public static void LoadUserInfo()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			 
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("exLoadUserInfo");
			}
		}
	 
	 
		 
		
		public static void LoadUserFriendList()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			 
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("exLoadUserFriendList");
			}
		}
	 
		 
		
		public static void ShareInfo(string type, string content, string imageUrl)
		{
			
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				// The arguments go in this order, so the Java method's parameters must be three
				// strings in the same order.
				jo.Call("exShareInfo",type, content, imageUrl);
				
			}
		}
	 
	 
		#endregion
	 
		/// <summary>
		/// Logs a function name with a dash prefix.
		/// </summary>
		private static void _(string funName)
		{
			Debug.Log("-----" + funName);
		}
}
