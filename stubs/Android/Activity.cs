// Stand-in for the game's Android activity (the phone): the expansion file is present, ads do nothing,
// billing answers unpaid, and the ShareSDK and ex… sign-ins answer for an account that the web stand-in
// holds, through the callbacks that the game exposes on its "_IOSDoor" object.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Android
{
	public class Activity
	{
		const string Door = "_IOSDoor";

		/// <summary>The phone's signed-in accounts: "uid,token", from ANDROID_WEIBO_ACCOUNT and ANDROID_FACEBOOK_ACCOUNT, else the web stand-in's first accounts.</summary>
		public static string WeiboAccount = Environment.GetEnvironmentVariable("ANDROID_WEIBO_ACCOUNT") ?? "2000000001,weibo-token-1";
		public static string FacebookAccount = Environment.GetEnvironmentVariable("ANDROID_FACEBOOK_ACCOUNT") ?? "300000000000001,facebook-token-1";

		/// <summary>What was shared: type, content and image URL of each share.</summary>
		public static readonly List<string[]> Shared = new List<string[]>();
		/// <summary>The iap ids that StartPay was asked for.</summary>
		public static readonly List<string> Purchases = new List<string>();

		static string exService;

		static Activity()
		{
			Host.WorldReset += () => { Shared.Clear(); Purchases.Clear(); exService = null; };
		}

		public bool isAppStart() { return true; }
		public void StartDownloadObb() { }
		public void InitPay() { }
		public void BannerAd(bool isShow) { }
		public void InterstitialAd(bool isShow) { }
		public bool isInterstitialShow() { return false; }

		/// <summary>Billing stays unpaid: the phone reports the purchase as failed.</summary>
		public void StartPay(string iap_id)
		{
			Purchases.Add(iap_id);
			UnityPlayer.UnitySendMessage(Door, "completeTransaction_failed", iap_id);
		}

		/// <summary>Only a test's own call makes the store answer paid.</summary>
		public static void AnswerPaid(string iap_id)
		{
			UnityPlayer.UnitySendMessage(Door, "completeTransaction", iap_id);
		}

		static string[] Account(string service) { return (service == "facebook" ? FacebookAccount : WeiboAccount).Split(','); }

		static string TokenJson(string service)
		{
			string[] a = Account(service);
			return JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "access_token", a[1] }, { "uid", a[0] }, { "expires_in", DateTime.UtcNow.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss +0000") },
				{ "loginType", service == "facebook" ? "facebook" : "sina" } });
		}

		public void _ShareSDK_Login_Weibo() { UnityPlayer.UnitySendMessage(Door, "shareSDK_getToken_weibo", TokenJson("weibo")); }
		public void _ShareSDK_Login_Facebook() { UnityPlayer.UnitySendMessage(Door, "shareSDK_getToken_FaceBook", TokenJson("facebook")); }
		public void _ShareSDK_Logout() { UnityPlayer.UnitySendMessage(Door, "Weibo_Logout", ""); }

		public void _ShareSDK_share(string type, string content, string imageUrl)
		{
			Shared.Add(new[] { type, content, imageUrl });
			UnityPlayer.UnitySendMessage(Door, "shareSDK_Share_updateInfo", TokenJson(type == "2" ? "facebook" : "weibo"));
		}

		// The ex… sign-in: "1" is Weibo, "2" Facebook; the profile and friends come from the service's web API.
		public void exLoginIn(string type)
		{
			exService = type == "2" ? "facebook" : "weibo";
			UnityPlayer.UnitySendMessage(Door, "LoginInBack", Reply(Profile(exService, Account(exService)[0], type)));
		}

		public void exLogout()
		{
			exService = null;
			UnityPlayer.UnitySendMessage(Door, "LogoutBack", Reply(null));
		}

		public void exLoadUserInfo()
		{
			object profile = exService == null ? null : Profile(exService, Account(exService)[0], exService == "facebook" ? "2" : "1");
			UnityPlayer.UnitySendMessage(Door, "LoadUserInfoBack", profile == null ? "{\"result\":\"0\"}" : Reply(profile));
		}

		public void exLoadUserFriendList()
		{
			if (exService == null) { UnityPlayer.UnitySendMessage(Door, "LoadUserFriendListBack", "{\"result\":\"0\",\"msg\":[]}"); return; }
			UnityPlayer.UnitySendMessage(Door, "LoadUserFriendListBack", Reply(Friends(exService)));
		}

		public void exShareInfo(string type, string content, string imageUrl)
		{
			Shared.Add(new[] { type, content, imageUrl });
			UnityPlayer.UnitySendMessage(Door, "ShareInfoBack", Reply(null));
		}

		static string Reply(object msg)
		{
			Dictionary<string, object> r = new Dictionary<string, object> { { "result", "1" } };
			if (msg != null) r["msg"] = msg;
			return JsonSerializer.Serialize(r);
		}

		static JsonElement Get(string url)
		{
			WWW www = new WWW(url);
			if (!string.IsNullOrEmpty(www.error)) throw new InvalidOperationException(url + ": " + www.error);
			return JsonDocument.Parse(www.text).RootElement;
		}

		static Dictionary<string, string> Profile(string service, string uid, string type)
		{
			string token = Account(service)[1];
			JsonElement p = service == "facebook"
				? Get("https://graph.facebook.com/" + uid)
				: Get("https://api.weibo.com/2/users/show.json?access_token=" + token + "&uid=" + uid);
			return Person(service, p, type);
		}

		static Dictionary<string, string> Person(string service, JsonElement p, string type)
		{
			string id = p.GetProperty("id").ToString();
			Dictionary<string, string> d = new Dictionary<string, string> {
				{ "id", id }, { "name", p.GetProperty("name").GetString() }, { "gender", p.GetProperty("gender").GetString() },
				{ "headurl", service == "facebook" ? "https://graph.facebook.com/" + id + "/picture?type=normal" : p.GetProperty("avatar_large").GetString() } };
			if (type != null) d["type"] = type;
			return d;
		}

		static List<Dictionary<string, string>> Friends(string service)
		{
			string[] a = Account(service);
			List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
			if (service == "facebook")
				foreach (JsonElement f in Get("https://graph.facebook.com/" + a[0] + "/friends?fields=gender,name,username&access_token=" + a[1]).GetProperty("data").EnumerateArray())
					list.Add(Person(service, f, null));
			else
				foreach (JsonElement f in Get("https://api.weibo.com/2/friendships/friends/bilateral.json?access_token=" + a[1] + "&uid=" + a[0]).GetProperty("users").EnumerateArray())
					list.Add(Person(service, f, null));
			return list;
		}
	}
}
