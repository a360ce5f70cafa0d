// Stands in for every web service the game calls over WWW: its PHP back end (game-server.example,
// game.example), Weibo (api.weibo.com), Facebook (graph.facebook.com), the version server
// (vm.studio.example) and the avatar hosts (images.example, 192.168.1.126, www.baidu.com).
// The engine stand-in's WWW sends those hosts here over plain http, keeping path and query, with
// the original host name in the X-Forwarded-Host header. All data lives in memory in the public members below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

public partial class GameServer
{
	/// <summary>The host names the game names in its URLs, all answered here.</summary>
	public static readonly string[] Hosts = {
		"game-server.example", "api.weibo.com", "graph.facebook.com", "vm.studio.example",
		"images.example", "game.example", "www.baidu.com", "192.168.1.126"
	};

	public const string Weibo = "weibo";
	public const string Facebook = "facebook";

	/// <summary>A Weibo or Facebook account.</summary>
	public class Account
	{
		public string Service;      // Weibo or Facebook
		public string Uid;
		public string Token;
		public string Name;
		public string UserName;     // Facebook "username"
		public string Gender;       // Weibo "m"/"f", Facebook "male"/"female"
		public string PictureUrl;   // Weibo avatar_large; Facebook's picture URL
		public List<string> Friends = new List<string>();   // uids on the same service
	}

	/// <summary>A user stored by index.php/site/addUser.</summary>
	public class User
	{
		public string UserId;
		public string Token;
		public string SnsType;
		public string Name;
		public string Gender;
	}

	/// <summary>A recorded run stored by index.php/Site/uploadXML/&lt;id&gt;.</summary>
	public class Record
	{
		public string UserId;
		public string Map;
		public string GameId;
		public string UploaderId;
		public string Content;
	}

	/// <summary>An invitation stored by index.php/site/setMessage, one per invited friend.</summary>
	public class Message
	{
		public string FromId;
		public string FromName;
		public string ToId;
		public string ToName;
		public string GameId;
		public long Time;
	}

	/// <summary>An account of the old login, stored by GameRun/createAccount.php.</summary>
	public class Player
	{
		public string Id;
		public string Name;
		public string Image;
		public int Money;
		public int Level = 1;
	}

	/// <summary>One request as it arrived.</summary>
	public class Request
	{
		public string Method;
		public string Host;
		public string Path;
		public Dictionary<string, string> Fields;
		public List<string> FileNames;
	}

	// ---- state (lock Sync when changing it while the server runs) ----
	public readonly object Sync = new object();

	public List<Account> Accounts = new List<Account>();

	public int Version = 0;
	public string VersionUrl = "http://vm.studio.example/download";
	public string VersionTitle = "New version";
	public string VersionDec = "A new version is ready.";
	/// <summary>Fields of each version check, in order (appid, lang).</summary>
	public List<Dictionary<string, string>> VersionRequests = new List<Dictionary<string, string>>();

	/// <summary>Added to the clock that getUnixTime reads.</summary>
	public TimeSpan ClockOffset = TimeSpan.Zero;

	public List<User> Users = new List<User>();
	public List<Record> Records = new List<Record>();
	public List<Message> Messages = new List<Message>();
	/// <summary>XML files by name, from BodhiRun/uploadXML.php; read by BodhiRun and api downloadXML.php.</summary>
	public Dictionary<string, string> Files = new Dictionary<string, string>();
	public List<Player> Players = new List<Player>();
	/// <summary>Best score by name, from api/updateScore.php; getRank.php ranks them.</summary>
	public Dictionary<string, int> Scores = new Dictionary<string, int>();
	/// <summary>Friend ids by user id, from BodhiRun/UpdateFriends.php.</summary>
	public Dictionary<string, List<string>> FriendLists = new Dictionary<string, List<string>>();
	public List<Request> Requests = new List<Request>();

	HttpListener listener;

	public int Port { get; private set; }
	public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

	/// <summary>The value for UNITY_WWW_HOSTS that sends every host here.</summary>
	public string WwwHosts
	{
		get
		{
			List<string> parts = new List<string>();
			foreach (string h in Hosts)
				parts.Add(h + "=127.0.0.1:" + Port);
			return string.Join(",", parts);
		}
	}

	public long UnixTimeNow { get { return DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeSeconds(); } }

	/// <param name="seed">Start with one Weibo and one Facebook account, each with two friends.</param>
	public GameServer(bool seed = true)
	{
		if (seed)
			Seed();
	}

	void Seed()
	{
		Account w1 = AddAccount(Weibo, "2000000001", "weibo-token-1", "Lin Feng", "m");
		Account w2 = AddAccount(Weibo, "2000000002", "weibo-token-2", "Mei Mei", "f");
		Account w3 = AddAccount(Weibo, "2000000003", "weibo-token-3", "Tao Tao", "m");
		MakeFriends(w1, w2);
		MakeFriends(w1, w3);
		Account f1 = AddAccount(Facebook, "300000000000001", "facebook-token-1", "Alice Runner", "female");
		Account f2 = AddAccount(Facebook, "300000000000002", "facebook-token-2", "Bob Jumper", "male");
		Account f3 = AddAccount(Facebook, "300000000000003", "facebook-token-3", "Carol Dash", "female");
		MakeFriends(f1, f2);
		MakeFriends(f1, f3);
	}

	/// <summary>Adds (or replaces) an account. The picture URL defaults to one this server answers.</summary>
	public Account AddAccount(string service, string uid, string token, string name, string gender, string pictureUrl = null)
	{
		lock (Sync)
		{
			Account old = FindAccount(service, uid);
			if (old != null)
				Accounts.Remove(old);
			Account a = new Account();
			a.Service = service;
			a.Uid = uid;
			a.Token = token;
			a.Name = name;
			a.UserName = name.ToLowerInvariant().Replace(' ', '.');
			a.Gender = gender;
			if (pictureUrl != null)
				a.PictureUrl = pictureUrl;
			else if (service == Facebook)
				a.PictureUrl = "https://graph.facebook.com/" + uid + "/picture?type=normal";
			else
				a.PictureUrl = "http://images.example/avatar/" + uid;
			Accounts.Add(a);
			return a;
		}
	}

	/// <summary>Makes two accounts mutual friends.</summary>
	public void MakeFriends(Account a, Account b)
	{
		lock (Sync)
		{
			if (!a.Friends.Contains(b.Uid)) a.Friends.Add(b.Uid);
			if (!b.Friends.Contains(a.Uid)) b.Friends.Add(a.Uid);
		}
	}

	public Account FindAccount(string service, string uid)
	{
		lock (Sync)
			return Accounts.Find(a => a.Service == service && a.Uid == uid);
	}

	public Account FindAccountByToken(string service, string token)
	{
		lock (Sync)
			return Accounts.Find(a => a.Service == service && a.Token == token && !string.IsNullOrEmpty(token));
	}

	/// <summary>The accounts that are friends of a and count a as a friend.</summary>
	public List<Account> MutualFriends(Account a)
	{
		lock (Sync)
		{
			List<Account> list = new List<Account>();
			foreach (string uid in a.Friends)
			{
				Account f = FindAccount(a.Service, uid);
				if (f != null && f.Friends.Contains(a.Uid))
					list.Add(f);
			}
			return list;
		}
	}

	// ---- lifecycle ----

	/// <summary>
	/// Listens on 127.0.0.1 at port (0 picks a free port) and returns the port.
	/// </summary>
	public int Start(int port = 0)
	{
		for (int attempt = 0; ; attempt++)
		{
			int p = port != 0 ? port : FreePort();
			HttpListener l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + p + "/");
			try
			{
				l.Start();
			}
			catch (HttpListenerException)
			{
				l.Close();
				if (port != 0 || attempt >= 5)
					throw;
				continue;
			}
			listener = l;
			Port = p;
			Task.Run(() => Loop(l));
			return p;
		}
	}

	public void Stop()
	{
		HttpListener l = listener;
		listener = null;
		if (l != null)
		{
			try { l.Stop(); } catch (ObjectDisposedException) { }
			l.Close();
		}
	}

	static int FreePort()
	{
		TcpListener t = new TcpListener(IPAddress.Any, 0);
		t.Start();
		int p = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		return p;
	}

	async Task Loop(HttpListener l)
	{
		while (l.IsListening)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = await l.GetContextAsync();
			}
			catch (Exception)
			{
				return;   // stopped
			}
			_ = Task.Run(() => Serve(ctx));
		}
	}

	/// <summary>What a handler answers.</summary>
	class Reply
	{
		public int Status = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public byte[] Body = new byte[0];
	}

	/// <summary>The request a handler reads: host, path segments and fields (query and form).</summary>
	class Call
	{
		public string Method;
		public string Host;
		public string Path;
		public string[] Segments;
		public FormData Form;

		public string Field(string name)
		{
			string v;
			return Form.Fields.TryGetValue(name, out v) ? v : null;
		}
	}

	void Serve(HttpListenerContext ctx)
	{
		Reply reply;
		try
		{
			HttpListenerRequest req = ctx.Request;
			byte[] body;
			using (MemoryStream ms = new MemoryStream())
			{
				req.InputStream.CopyTo(ms);
				body = ms.ToArray();
			}
			Call c = new Call();
			c.Method = req.HttpMethod;
			string host = req.Headers["X-Forwarded-Host"] ?? req.Headers["Host"] ?? string.Empty;
			int colon = host.LastIndexOf(':');
			if (colon > 0 && host.IndexOf(']') < colon)
				host = host.Substring(0, colon);
			c.Host = host.ToLowerInvariant();
			c.Path = req.Url.AbsolutePath;
			List<string> segs = new List<string>();
			foreach (string s in c.Path.Split('/'))
				if (s.Length > 0)
					segs.Add(Uri.UnescapeDataString(s));
			c.Segments = segs.ToArray();
			c.Form = FormData.Parse(req.Url.Query, req.ContentType, body);
			lock (Sync)
			{
				Request logged = new Request();
				logged.Method = c.Method;
				logged.Host = c.Host;
				logged.Path = c.Path;
				logged.Fields = new Dictionary<string, string>(c.Form.Fields);
				logged.FileNames = c.Form.Files.ConvertAll(f => f.FileName);
				Requests.Add(logged);
				reply = Dispatch(c);
			}
		}
		catch (Exception e)
		{
			reply = Text(500, e.GetType().Name + ": " + e.Message);
		}
		try
		{
			ctx.Response.StatusCode = reply.Status;
			ctx.Response.ContentType = reply.ContentType;
			ctx.Response.ContentLength64 = reply.Body.Length;
			ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
			ctx.Response.Close();
		}
		catch (Exception)
		{
			// the client went away
		}
	}

	Reply Dispatch(Call c)
	{
		string host = c.Host;
		if (Array.IndexOf(Hosts, host) < 0)
			host = GuessHost(c);
		switch (host)
		{
			case "game-server.example": return BackEnd(c);
			case "game.example": return OldAccounts(c);
			case "api.weibo.com": return WeiboApi(c);
			case "graph.facebook.com": return FacebookApi(c);
			case "vm.studio.example": return VersionServer(c);
			case "www.baidu.com": return Html("<html><body>download</body></html>");
			default: return Picture();   // images.example, 192.168.1.126
		}
	}

	/// <summary>For a request that names no known host (a direct call such as curl): by path.</summary>
	static string GuessHost(Call c)
	{
		string first = c.Segments.Length > 0 ? c.Segments[0].ToLowerInvariant() : string.Empty;
		switch (first)
		{
			case "index.php":
			case "api":
			case "bodhirun":
				return "game-server.example";
			case "gamerun": return "game.example";
			case "2": return "api.weibo.com";
			case "avatar":
			case "mini":
				return "images.example";
			case "": return "vm.studio.example";
			default: return "graph.facebook.com";
		}
	}

	// ---- replies ----

	static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	static readonly byte[] BlankPng = Convert.FromBase64String(
		"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

	static Reply Text(int status, string text)
	{
		Reply r = new Reply();
		r.Status = status;
		r.Body = Encoding.UTF8.GetBytes(text);
		return r;
	}

	static Reply Json(object value, int status = 200)
	{
		Reply r = new Reply();
		r.Status = status;
		r.ContentType = "application/json; charset=utf-8";
		r.Body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value, JsonOptions));
		return r;
	}

	static Reply Xml(string xml, int status = 200)
	{
		Reply r = Text(status, xml);
		r.ContentType = "text/xml; charset=utf-8";
		return r;
	}

	static Reply Html(string html)
	{
		Reply r = Text(200, html);
		r.ContentType = "text/html; charset=utf-8";
		return r;
	}

	static Reply Picture()
	{
		Reply r = new Reply();
		r.ContentType = "image/png";
		r.Body = BlankPng;
		return r;
	}

	static Reply NotFound(Call c)
	{
		return Text(404, "not found: " + c.Host + c.Path);
	}
}
