/*
 * Test buttons that call methods on the current Android activity through the Unity player class,
 * plus a callback that writes the returned string into a label.
 */
using UnityEngine;
using LitJson;
using JsonFx.Json;

public class SocialController_Android : MonoBehaviour
{
		public UILabel lb;
		int i;

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

		void backfromAndroid(string c)
		{
				lb.text = "xx:_" + i + "_" + c;
		}

		void btnTest()
		{
				// Each button fetches currentActivity afresh from the Unity player class; the
				// called Java method must exist on that activity.
				AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject main = jcls.GetStatic<AndroidJavaObject>("currentActivity");

				main.Call("StartActivity2", new object[] { "_xxx_" });
		}

		void btnLoginWeibo()
		{
				AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject main = jcls.GetStatic<AndroidJavaObject>("currentActivity");

				main.Call("_ShareSDK_Login_Weibo");
		}

		void BtnLoginFacebook()
		{
				AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject main = jcls.GetStatic<AndroidJavaObject>("currentActivity");
				main.Call("_ShareSDK_Login_Facebook");

		}

}
