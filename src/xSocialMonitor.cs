/*
 * Receives callbacks from native code, one public method per result, each taking one JSON string.
 * Each logs the name and payload and forwards the string to the matching xSocialManager handler.
 * Being a MonoBehaviour, it must sit on a scene object for its methods to be called by name.
 */
using UnityEngine;

	//手机平台回调监听
	public class xSocialMonitor : MonoBehaviour
	{
		
		void Start()
		{
		}
		
		#region 平台返回
		public void  LoginInBack(string json)
		{ 
			_("LoginInBack", json);
			xSocialManager.instance.loginOK(json);
		}
	 
		public void LogoutBack(string json)
		{ 
			_("LogoutBack", json);
			xSocialManager.instance.logout(json);
		}
	 
		public void LoadUserInfoBack(string json)
		{
			_("LoadUserInfoBack", json);
			xSocialManager.instance.initPlayerInfo(json);
		}
	 
		public void LoadUserFriendListBack(string json)
		{
			_("LoadUserFriendListBack", json);
			xSocialManager.instance.initFriendList(json);
		}
		
		public void  ShareInfoBack(string json)
		{ 
			_("ShareInfoBack", json);
			xSocialManager.instance.shareInfoOK(json);
		}
	 
		#endregion
		
		/// <summary>
		/// Reads json.Length, so a null payload throws here before the manager is called.
		/// </summary>
		private void  _(string funName, string json)
		{
			Debug.Log("---back---" + funName + "--length--" + json.Length + "--json--" + json);
		}
		
}
