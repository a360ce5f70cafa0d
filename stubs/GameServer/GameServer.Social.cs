// Stands in for the sign-in services' web APIs that src calls (api.weibo.com 2/users/show.json and
// 2/friendships/friends/bilateral.json; graph.facebook.com /<uid>, /<uid>/friends and
// /<uid>/picture) and for the version server (vm.studio.example). They answer from the accounts
// and the version this server holds.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	// ---- api.weibo.com ----

	Reply WeiboApi(Call c)
	{
		string path = string.Join("/", c.Segments);
		if (path != "2/users/show.json" && path != "2/friendships/friends/bilateral.json")
			return Json(new { error = "Request Api not found!", error_code = 10014, request = c.Path }, 404);
		// The token must belong to a signed-in account; uid names whose data is asked for.
		if (FindAccountByToken(Weibo, c.Field("access_token")) == null)
			return Json(new { error = "invalid_access_token", error_code = 21332, request = c.Path }, 401);
		Account a = FindAccount(Weibo, c.Field("uid"));
		if (a == null)
			return Json(new { error = "User does not exists!", error_code = 20003, request = c.Path }, 400);
		if (path == "2/users/show.json")
			return Json(WeiboUser(a));
		List<object> users = new List<object>();
		foreach (Account f in MutualFriends(a))
			users.Add(WeiboUser(f));
		return Json(new { users = users, total_number = users.Count });
	}

	static object WeiboUser(Account a)
	{
		return new { id = a.Uid, name = a.Name, gender = a.Gender, avatar_large = a.PictureUrl };
	}

	// ---- graph.facebook.com ----

	Reply FacebookApi(Call c)
	{
		string[] s = c.Segments;
		if (s.Length == 2 && s[1] == "picture")
			return Picture();
		Account a = s.Length > 0 ? FindAccount(Facebook, s[0]) : null;
		if (a == null || s.Length > 2 || (s.Length == 2 && s[1] != "friends"))
			return Json(new { error = new { message = "Unsupported get request.", type = "GraphMethodException", code = 100 } }, 404);
		if (s.Length == 1)
			return Json(FacebookUser(a, "name,username,gender"));
		// Only the account's own token may read its friends.
		if (c.Field("access_token") != a.Token || string.IsNullOrEmpty(a.Token))
			return Json(new { error = new { message = "Invalid OAuth access token.", type = "OAuthException", code = 190 } }, 400);
		string fields = c.Field("fields");
		List<object> data = new List<object>();
		foreach (Account f in MutualFriends(a))
			data.Add(FacebookUser(f, string.IsNullOrEmpty(fields) ? "name" : fields));
		return Json(new { data = data });
	}

	/// <summary>The id and the asked fields (name, username, gender) of an account.</summary>
	static Dictionary<string, object> FacebookUser(Account a, string fields)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		d["id"] = a.Uid;
		foreach (string f in fields.Split(','))
		{
			switch (f.Trim())
			{
				case "name": d["name"] = a.Name; break;
				case "username": d["username"] = a.UserName; break;
				case "gender": d["gender"] = a.Gender; break;
			}
		}
		return d;
	}

	// ---- vm.studio.example ----

	/// <summary>POST /: appid, lang ("cn" when the game is in simplified Chinese). {version, title, dec, url}.</summary>
	Reply VersionServer(Call c)
	{
		if (c.Segments.Length != 0)
			return NotFound(c);
		VersionRequests.Add(new Dictionary<string, string>(c.Form.Fields));
		return Json(new { version = Version, title = VersionTitle, dec = VersionDec, url = VersionUrl });
	}
}
