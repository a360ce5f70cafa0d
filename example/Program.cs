// The start: does the engine's part of loading the game's first scene, whose object holds SplashScene,
// runs frames and prints the game's log until the splash has loaded MainMenu.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		// The game's hosts, and the fixed address one script names, point at this machine (the server stand-in's port).
		if (Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") == null)
		{
			string here = "127.0.0.1:8087";
			Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", string.Join(",", Array.ConvertAll(new[] {
				"game-server.example", "api.weibo.com", "graph.facebook.com", "vm.studio.example",
				"images.example", "game.example", "www.baidu.com", "192.168.1.126" }, h => h + "=" + here)));
		}

		string loaded = null;
		Host.LevelLoaded += level => loaded = level;

		// The first scene's object: SplashScene and the two GUITextures it binds, bound before it wakes.
		GameObject splash = new GameObject("Splash");
		splash.SetActive(false);
		SplashScene scene = splash.AddComponent<SplashScene>();
		scene.splashBG = splash.AddComponent<GUITexture>();
		scene.splashLangue = new GameObject("SplashLangue", typeof(GUITexture)).GetComponent<GUITexture>();
		scene.splashTextureCN = new Texture2D(2, 2) { name = "splashTextureCN" };
		splash.SetActive(true);
		Console.WriteLine("Splash banner: " + (scene.splashLangue.texture == null ? "the English one" : scene.splashLangue.texture.name));

		Host.RunUntil(() => loaded != null, 300);
		Console.WriteLine(loaded == "MainMenu" ? "Loaded MainMenu at " + Time.time.ToString("0.00") + " s" : "MainMenu was not loaded");
		return loaded == "MainMenu" ? 0 : 1;
	}
}
