// Stands in for the game's PHP back end: game-server.example (index.php/site/..., index.php/Site/
// uploadXML and download, BodhiRun/*.php, api/*.php, api/userImage/HI_<name>.jpg) and the old
// account server game.example (GameRun/createAccount.php). Fields and reply shapes are those the
// callers in src send and parse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

public partial class GameServer
{
	Reply BackEnd(Call c)
	{
		string[] s = c.Segments;
		string first = s.Length > 0 ? s[0].ToLowerInvariant() : string.Empty;
		if (first == "index.php" && s.Length >= 3 && s[1].Equals("site", StringComparison.OrdinalIgnoreCase))
		{
			switch (s[2].ToLowerInvariant())
			{
				case "getunixtime": return Json(new { time = UnixTimeNow.ToString() });
				case "adduser": return AddUser(c);
				case "downloadmuli": return DownloadMuli(c);
				case "sleep": return Json(new { result = "true", message = string.Empty });
				case "getmessage": return GetMessage(c);
				case "setmessage": return SetMessage(c);
				case "uploadxml": return UploadRecord(c);
				case "download": return DownloadRecord(c);
			}
			return NotFound(c);
		}
		if (s.Length == 2 && (first == "api" || first == "bodhirun"))
		{
			switch (s[1].ToLowerInvariant())
			{
				case "getfriends.php": return GetFriends(c);
				case "getrank.php": return GetRank(c);
				case "downloadxml.php": return DownloadFile(c);
				case "updatescore.php": return UpdateScore(c);
				case "uploadxml.php": return UploadFile(c);
				case "getlevelfriends.php": return GetLevelFriends(c);
				case "updatefriends.php": return UpdateFriends(c);
			}
			return NotFound(c);
		}
		if (s.Length == 3 && first == "api" && s[1].Equals("userImage", StringComparison.OrdinalIgnoreCase))
			return Picture();
		return NotFound(c);
	}

	// ---- index.php/site ----

	/// <summary>addUser: user_id, token, sns_type (or type), name, gender. Empty values keep what is stored.</summary>
	Reply AddUser(Call c)
	{
		string id = c.Field("user_id");
		if (string.IsNullOrEmpty(id))
			return Json(new { result = "false", message = "user_id missing" }, 400);
		User u = Users.Find(x => x.UserId == id);
		if (u == null)
		{
			u = new User();
			u.UserId = id;
			Users.Add(u);
		}
		u.Token = Keep(u.Token, c.Field("token"));
		u.SnsType = Keep(u.SnsType, c.Field("sns_type") ?? c.Field("type"));
		u.Name = Keep(u.Name, c.Field("name"));
		u.Gender = Keep(u.Gender, c.Field("gender"));
		return Json(new { result = "true", message = string.Empty, output = new { user_id = u.UserId } });
	}

	static string Keep(string old, string value)
	{
		return string.IsNullOrEmpty(value) ? old : value;
	}

	/// <summary>
	/// downloadMuli: users and maps, each a JSON array of ids. For each map, each user's stored record
	/// (its XML) or false.
	/// </summary>
	Reply DownloadMuli(Call c)
	{
		List<string> users = JsonList(c.Field("users"));
		List<string> maps = JsonList(c.Field("maps"));
		if (users == null || maps == null)
			return Json(new { result = "false", message = "users and maps must be JSON arrays", output = new object[0] });
		List<object> output = new List<object>();
		foreach (string map in maps)
		{
			List<object> record = new List<object>();
			foreach (string user in users)
			{
				Record r = Records.Find(x => x.UserId == user && x.Map == map);
				record.Add(new Dictionary<string, object> {
					{ "user_id", user },
					{ "content", r != null ? (object)r.Content : false }
				});
			}
			output.Add(new Dictionary<string, object> { { "game_id", map }, { "record", record } });
		}
		return Json(new { result = "true", message = string.Empty, output = output });
	}

	static List<string> JsonList(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Array)
					return null;
				List<string> list = new List<string>();
				foreach (JsonElement e in doc.RootElement.EnumerateArray())
					list.Add(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText());
				return list;
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	/// <summary>setMessage: text, the JSON of phpInvateMan {game_id, player{id,name}, friends[{id,name}]}.</summary>
	Reply SetMessage(Call c)
	{
		string text = c.Field("text");
		List<Message> added = new List<Message>();
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text ?? string.Empty))
			{
				JsonElement root = doc.RootElement;
				string gameId = Str(root, "game_id");
				JsonElement player, friends;
				bool hasPlayer = root.TryGetProperty("player", out player) && player.ValueKind == JsonValueKind.Object;
				if (root.TryGetProperty("friends", out friends) && friends.ValueKind == JsonValueKind.Array)
				{
					foreach (JsonElement f in friends.EnumerateArray())
					{
						Message m = new Message();
						m.FromId = hasPlayer ? Str(player, "id") : null;
						m.FromName = hasPlayer ? Str(player, "name") : null;
						m.ToId = Str(f, "id");
						m.ToName = Str(f, "name");
						m.GameId = gameId;
						m.Time = UnixTimeNow;
						added.Add(m);
					}
				}
			}
		}
		catch (JsonException)
		{
			return Json(new { result = "false", message = "text must be JSON" }, 400);
		}
		Messages.AddRange(added);
		return Json(new { result = "true", message = string.Empty, output = added.Count });
	}

	static string Str(JsonElement e, string key)
	{
		JsonElement v;
		if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(key, out v) || v.ValueKind == JsonValueKind.Null)
			return null;
		return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
	}

	/// <summary>getMessage: user_id, game_id. The messages sent to that user (for that game when given).</summary>
	Reply GetMessage(Call c)
	{
		string userId = c.Field("user_id");
		string gameId = c.Field("game_id");
		List<object> output = new List<object>();
		foreach (Message m in Messages)
		{
			if (m.ToId != userId || (!string.IsNullOrEmpty(gameId) && m.GameId != gameId))
				continue;
			output.Add(new { game_id = m.GameId, from_id = m.FromId, from_name = m.FromName, time = m.Time.ToString() });
		}
		return Json(new { result = "true", message = string.Empty, output = output });
	}

	/// <summary>Site/uploadXML/&lt;id&gt;: file (the record XML, named after the map), gameID, userID.</summary>
	Reply UploadRecord(Call c)
	{
		FormData.FilePart file = c.Form.File("file");
		if (file == null)
			return Json(new { result = "false", message = "file missing" }, 400);
		string userId = c.Segments.Length > 3 ? c.Segments[3] : c.Field("userID");
		string map = !string.IsNullOrEmpty(file.FileName) ? file.FileName : c.Field("gameID");
		if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(map))
			return Json(new { result = "false", message = "user or map missing" }, 400);
		Records.RemoveAll(x => x.UserId == userId && x.Map == map);
		Record r = new Record();
		r.UserId = userId;
		r.Map = map;
		r.GameId = c.Field("gameID");
		r.UploaderId = c.Field("userID");
		r.Content = Encoding.UTF8.GetString(file.Data);
		Records.Add(r);
		return Json(new { result = "true", message = string.Empty });
	}

	/// <summary>Site/download//userId/&lt;id&gt;/fileName/&lt;map&gt;: the stored record XML.</summary>
	Reply DownloadRecord(Call c)
	{
		string userId = null, map = null;
		for (int i = 3; i + 1 < c.Segments.Length; i += 2)
		{
			if (c.Segments[i].Equals("userId", StringComparison.OrdinalIgnoreCase))
				userId = c.Segments[i + 1];
			else if (c.Segments[i].Equals("fileName", StringComparison.OrdinalIgnoreCase))
				map = c.Segments[i + 1];
		}
		Record r = Records.Find(x => x.UserId == userId && x.Map == map);
		if (r == null)
			return NotFound(c);
		return Xml(r.Content);
	}

	// ---- BodhiRun/*.php and api/*.php ----

	/// <summary>BodhiRun/uploadXML.php: file, stored under its file name (NL_&lt;id&gt;_1_1.xml).</summary>
	Reply UploadFile(Call c)
	{
		FormData.FilePart file = c.Form.File("file");
		if (file == null || string.IsNullOrEmpty(file.FileName))
			return Text(400, "file missing");
		Files[file.FileName] = Encoding.UTF8.GetString(file.Data);
		return Text(200, "done");
	}

	/// <summary>BodhiRun/downloadXML.php and api/downloadXML.php: name, the file name. The stored XML.</summary>
	Reply DownloadFile(Call c)
	{
		string name = c.Field("name");
		string xml;
		if (name == null || !Files.TryGetValue(name, out xml))
			return NotFound(c);
		return Xml(xml);
	}

	/// <summary>BodhiRun/UpdateFriends.php: userid, friendids (ids split by ';', ',' or white space). Replies "done".</summary>
	Reply UpdateFriends(Call c)
	{
		string userId = c.Field("userid") ?? string.Empty;
		string ids = c.Field("friendids") ?? string.Empty;
		List<string> list = ids.Split(new[] { ';', ',', ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries)
			.Where(x => x != userId).Distinct().ToList();
		FriendLists[userId] = list;
		return Text(200, "done");
	}

	/// <summary>
	/// BodhiRun/GetLevelFriends.php: userID, currentLevel ("1.1"). The friends of userID that have
	/// uploaded NL_&lt;friend&gt;_1_1.xml, as "id;id;".
	/// </summary>
	Reply GetLevelFriends(Call c)
	{
		string userId = c.Field("userID") ?? string.Empty;
		string level = (c.Field("currentLevel") ?? string.Empty).Replace('.', '_');
		List<string> friends;
		StringBuilder sb = new StringBuilder();
		if (FriendLists.TryGetValue(userId, out friends))
			foreach (string f in friends)
				if (Files.ContainsKey("NL_" + f + "_" + level + ".xml"))
					sb.Append(f).Append(';');
		return Text(200, sb.ToString());
	}

	/// <summary>api/GetFriends.php: userID. &lt;root&gt;&lt;friend&gt;&lt;id/&gt;&lt;name/&gt;&lt;level/&gt;&lt;url/&gt;&lt;/friend&gt;...&lt;/root&gt; for its friends who have an account.</summary>
	Reply GetFriends(Call c)
	{
		string userId = c.Field("userID") ?? string.Empty;
		XElement root = new XElement("root");
		List<string> friends;
		if (FriendLists.TryGetValue(userId, out friends))
		{
			foreach (string f in friends)
			{
				Player p = Players.Find(x => x.Id == f);
				if (p == null)
					continue;
				root.Add(new XElement("friend",
					new XElement("id", p.Id),
					new XElement("name", p.Name ?? string.Empty),
					new XElement("level", p.Level),
					new XElement("url", p.Image ?? string.Empty)));
			}
		}
		return Xml(root.ToString(SaveOptions.DisableFormatting));
	}

	/// <summary>api/updateScore.php (LastTime's upDateScoreUrl): score, name. Keeps the best score per name.</summary>
	Reply UpdateScore(Call c)
	{
		string name = c.Field("name");
		int score;
		if (name == null || !int.TryParse(c.Field("score"), out score))
			return Text(400, "name and score required");
		int old;
		if (!Scores.TryGetValue(name, out old) || score > old)
			Scores[name] = score;
		return Text(200, "done");
	}

	/// <summary>api/getRank.php: name. &lt;root&gt;&lt;user&gt;&lt;name/&gt;&lt;score/&gt;&lt;/user&gt;...&lt;/root&gt;, best score first.</summary>
	Reply GetRank(Call c)
	{
		XElement root = new XElement("root");
		foreach (KeyValuePair<string, int> e in Scores.OrderByDescending(x => x.Value).ThenBy(x => x.Key, StringComparer.Ordinal))
			root.Add(new XElement("user", new XElement("name", e.Key), new XElement("score", e.Value)));
		return Xml(root.ToString(SaveOptions.DisableFormatting));
	}

	// ---- game.example ----

	/// <summary>GameRun/createAccount.php: name, weiboID, image. &lt;root&gt;&lt;money/&gt;&lt;level/&gt;&lt;score/&gt;&lt;/root&gt;.</summary>
	Reply OldAccounts(Call c)
	{
		if (c.Segments.Length != 2 || !c.Segments[0].Equals("GameRun", StringComparison.OrdinalIgnoreCase)
			|| !c.Segments[1].Equals("createAccount.php", StringComparison.OrdinalIgnoreCase))
			return NotFound(c);
		string id = c.Field("weiboID");
		if (string.IsNullOrEmpty(id))
			return Text(400, "weiboID required");
		Player p = Players.Find(x => x.Id == id);
		if (p == null)
		{
			p = new Player();
			p.Id = id;
			Players.Add(p);
		}
		p.Name = Keep(p.Name, c.Field("name"));
		p.Image = Keep(p.Image, c.Field("image"));
		int score;
		Scores.TryGetValue(p.Name ?? string.Empty, out score);
		XElement root = new XElement("root",
			new XElement("money", p.Money),
			new XElement("level", p.Level),
			new XElement("score", score));
		return Xml(root.ToString(SaveOptions.DisableFormatting));
	}
}
