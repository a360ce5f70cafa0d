/*
 * Builds the splash scene by hand and checks that it loads MainMenu about half a second in, keeps
 * the global object and destroys itself. It also checks that the splash picks its banner from the
 * saved language.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests : GameTest
	{
		string loaded;

		SplashScene Splash()
		{
			// Records the name of each level loaded, so the test sees when and what the splash
			// loads.
			Host.LevelLoaded += level => loaded = level;
			SplashScene splash = Make<SplashScene>("Splash");
			splash.splashBG = splash.gameObject.AddComponent<GUITexture>();
			splash.splashLangue = new GameObject("SplashLangue").AddComponent<GUITexture>();
			splash.splashTextureCN = new Texture2D(2, 2);
			return Wake(splash);
		}

		[Fact]
		public void J1_SplashKeepsTheGlobalObjectAndLoadsMainMenuAfterHalfASecond()
		{
			SplashScene splash = Splash();

			Assert.Null(splash.splashLangue.texture);
			// Nothing has loaded at 0.4 s; by 0.6 s MainMenu has loaded and the splash object is
			// gone.
			Host.RunSeconds(0.4f);
			Assert.Null(loaded);
			Host.RunSeconds(0.2f);

			Assert.Equal("MainMenu", loaded);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.True(GlobalManager.instance.globalGameObject != null);
			Assert.True(splash == null);
		}

		[Fact]
		public void J1_ASavedChineseLanguageShowsTheChineseBanner()
		{
			GlobalManager.instance.languageController.Name = "s";
			RestartGame();

			SplashScene splash = Splash();

			Assert.Same(splash.splashTextureCN, splash.splashLangue.texture);
		}
	}
}
