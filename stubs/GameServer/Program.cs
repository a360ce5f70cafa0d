// Stands in for the game's web services as a console program: runs GameServer on 127.0.0.1 until
// killed.
//
//   GameServer [port] [--no-seed]
//              [--weibo uid,token,name,gender] [--facebook uid,token,name,gender]
//              [--friends weibo|facebook,uid,uid]
//              [--version N] [--version-url URL] [--version-title TEXT] [--version-dec TEXT]
//
// port defaults to 8087 (0 picks a free one). --weibo and --facebook add accounts (repeatable);
// --friends makes two accounts of that service mutual friends; --no-seed starts without the
// default accounts.
using System;
using System.Threading;

internal static class Program
{
	static int Main(string[] args)
	{
		int port = 8087;
		bool seed = true;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--no-seed")
				seed = false;
		GameServer server = new GameServer(seed);
		try
		{
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				if (a == "--no-seed")
					continue;
				if (!a.StartsWith("--", StringComparison.Ordinal))
				{
					port = int.Parse(a);
					continue;
				}
				if (i + 1 >= args.Length)
					throw new ArgumentException(a + " needs a value");
				string v = args[++i];
				switch (a)
				{
					case "--weibo":
					case "--facebook":
						{
							string[] p = v.Split(',');
							if (p.Length != 4)
								throw new ArgumentException(a + " takes uid,token,name,gender");
							server.AddAccount(a == "--weibo" ? GameServer.Weibo : GameServer.Facebook, p[0], p[1], p[2], p[3]);
							break;
						}
					case "--friends":
						{
							string[] p = v.Split(',');
							GameServer.Account x = p.Length == 3 ? server.FindAccount(p[0], p[1]) : null;
							GameServer.Account y = p.Length == 3 ? server.FindAccount(p[0], p[2]) : null;
							if (x == null || y == null)
								throw new ArgumentException("--friends takes weibo|facebook,uid,uid of two accounts");
							server.MakeFriends(x, y);
							break;
						}
					case "--version": server.Version = int.Parse(v); break;
					case "--version-url": server.VersionUrl = v; break;
					case "--version-title": server.VersionTitle = v; break;
					case "--version-dec": server.VersionDec = v; break;
					default: throw new ArgumentException("unknown argument " + a);
				}
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException)
		{
			Console.Error.WriteLine(e.Message);
			return 2;
		}

		server.Start(port);
		Console.WriteLine("GameServer listening on " + server.BaseUrl);
		Console.WriteLine("UNITY_WWW_HOSTS=" + server.WwwHosts);
		foreach (GameServer.Account acc in server.Accounts)
			Console.WriteLine("account " + acc.Service + " " + acc.Uid + " token " + acc.Token + " \"" + acc.Name + "\" friends " + string.Join(",", acc.Friends));
		Console.WriteLine("version " + server.Version + " " + server.VersionUrl);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
