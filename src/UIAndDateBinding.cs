/*
 * Static bridge from game code to native payment, sharing, login, analytics and ad code. On iOS it
 * calls functions linked into the app through DllImport of __Internal. On Android it fetches
 * UnityPlayer.currentActivity and calls a Java method by name, with using blocks disposing both
 * JNI references. Most wrappers choose the branch from Application.platform, while the
 * Android-only calls have no platform branch. Two static flags carry state between calls:
 * isFirstTime for payment setup and isInterstitial for the ad query.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UIAndDateBinding {
	
	#region iPhone
	[DllImport("__Internal")]
	private static extern void shopBuyEvent_item1(string iap_id);
	
	[DllImport("__Internal")]
	private static extern void _shopBuyEvent_firstBoold();
	
	[DllImport("__Internal")]
	private static extern void _ShareSDK_share(string type, string content, string imageUrl);
	
	[DllImport("__Internal")]
	private static extern void ShareSDK_Login_Weibo_IOS();
	
	[DllImport("__Internal")]
	private static extern void _ShareSDK_Login_Facebook();
	
	[DllImport("__Internal")]
	private static extern void _ShareSDK_Logout();
	
	[DllImport ("__Internal")]
    private static extern void _Mob_Careert(string career, string isPass);
	
	/// <summary>
	/// Set by ShowInterstitialAd and refreshed by IsInterstitialShow; while it is false, the query
	/// returns without calling into Java.
	/// </summary>
	public static bool isInterstitial=false;
	#endregion
	
	#region IAP
	/// <summary>
	/// Static, so InitPay is requested at most once per process, however often
	/// shopBuyEvent_firstBoold is called.
	/// </summary>
	private static  bool isFirstTime = true;
	
	public static void IAP_shopBuyEvent_item1(string iap_id)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			shopBuyEvent_item1(iap_id);
		}
		using (AndroidJavaClass  jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))   
        {  
            using (AndroidJavaObject  jo=jc.GetStatic<AndroidJavaObject>("currentActivity"))   
            {  
                jo.Call("StartPay",iap_id );
			}  
        }  
	}
	
	public static void  shopBuyEvent_firstBoold()
	{
	 	if(isFirstTime==true)
		{
			isFirstTime=false;
			using (AndroidJavaClass  jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))   
	        {  
	            using (AndroidJavaObject  jo=jc.GetStatic<AndroidJavaObject>("currentActivity"))   
	            {  
	                jo.Call("InitPay");
				}  
	        }  
		}
	}
	#endregion
	
	#region ShareSDK
	public static void ShareSDK_share(string type, string content, string imageUrl) {
		
		// On platforms other than iPhone and Android, neither branch runs and the share request is
		// dropped.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_ShareSDK_share(type, content, imageUrl);	
		} 
		else if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        	using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        		jo.Call("_ShareSDK_share",type,content,imageUrl);
		}
	}
	
	public static void ShareSDK_Login_Weibo() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			ShareSDK_Login_Weibo_IOS();	
		} 
		else if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        	using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        		jo.Call("_ShareSDK_Login_Weibo");
		}
	}
	
	public static void ShareSDK_Login_Facebook() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_ShareSDK_Login_Facebook();	
		} 
		else if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        	using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        		jo.Call("_ShareSDK_Login_Facebook");
		}
	}
	
	public static void ShareSDK_Logout() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_ShareSDK_Logout();	
		} 
		else if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        	using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        		jo.Call("_ShareSDK_Logout");
		}
	}
	#endregion
	
	#region Mob
	public static void Mob_Career(string career, bool isPass) {
        
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The native side takes the pass flag as the string yes or no; on any platform other
			// than iPhone nothing is sent.
			string isp=string.Empty;
			if(isPass){
				isp="yes";
			} else{
				isp="no";
			}
            _Mob_Careert(career, isp);
        } 
    }
	#endregion

    #region 横竖屏桥接
    public static bool IsAppStart()
    {
        // Returns whatever the activity's isAppStart method reports.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<bool>("isAppStart");
            }
        }
    }
    #endregion

    #region ETC

    public static void StartDownloadObb()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("StartDownloadObb");
            }
        }
    }


    public static void ShowBannerAd(bool isShow)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Passes isShow straight to the activity's BannerAd method, so the one call both
                // shows and hides the banner.
                jo.Call("BannerAd", isShow);
            }
        }
    }

    public static void ShowInterstitialAd(bool isShow)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("InterstitialAd", isShow);
                // Set whether the ad was shown or hidden, so the next IsInterstitialShow asks Java
                // for the real state.
                isInterstitial=true;
            }
        }
    }
    
    public static bool IsInterstitialShow()
    {
    	// Once Java reports false, the flag is cleared and later calls return false without a JNI
    	// call until ShowInterstitialAd runs again: show sets true, one query returns false, and
    	// the next query skips Java.
    	if(!isInterstitial)
			return false;
		
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                isInterstitial=jo.Call<bool>("isInterstitialShow");
				return isInterstitial;
            }
        }
    }
	#endregion
}
