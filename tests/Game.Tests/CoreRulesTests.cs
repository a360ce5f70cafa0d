/*
 * Checks the shared rules the other tests lean on. NotificationCenter must hand a posted name to
 * each observer's method of that name, start a returned coroutine and skip destroyed observers.
 * Career stars and player settings must survive RestartGame, and a language switch must raise its
 * event and change the texts.
 */
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rules of the game's own classes that the jobs rest on.</summary>
	public class CoreRulesTests : GameTest
	{
		class Observer : MonoBehaviour
		{
			/// <summary>
			/// plain counts GamePause calls, and routineSteps goes up once on each side of the
			/// yield, so a value of 2 means the coroutine ran to its end.
			/// </summary>
			public int plain, routineSteps;
			void GamePause() { plain++; }
			IEnumerator GameResume() { routineSteps++; yield return null; routineSteps++; }
		}

		[Fact]
		public void NotificationsReachObserversAsSendMessageDoesAndDropDestroyedOnes()
		{
			Observer a = new GameObject("a").AddComponent<Observer>();
			Observer b = new GameObject("b").AddComponent<Observer>();
			NotificationCenter.DefaultCenter.AddObserver(a, "GamePause");
			NotificationCenter.DefaultCenter.AddObserver(b, "GamePause");
			NotificationCenter.DefaultCenter.AddObserver(a, "GameResume");
			// Observer has no NoSuchMethod, and posting that name must not log an exception.
			NotificationCenter.DefaultCenter.AddObserver(a, "NoSuchMethod");

			NotificationCenter.DefaultCenter.PostNotification(a, "GamePause");
			NotificationCenter.DefaultCenter.PostNotification(a, "GameResume");
			NotificationCenter.DefaultCenter.PostNotification(a, "NoSuchMethod");
			// One frame lets the GameResume coroutine resume past its yield.
			Host.RunFrames(1);
			Assert.Equal(1, a.plain);
			Assert.Equal(1, b.plain);
			Assert.Equal(2, a.routineSteps);

			// After the frame that carries out the destroy, a second post still reaches a and logs
			// no exception.
			Object.Destroy(b.gameObject);
			Host.RunFrames(1);
			NotificationCenter.DefaultCenter.PostNotification(a, "GamePause");
			Assert.Equal(2, a.plain);
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void CareerKeepsTheBestStarsAndUnlocksTheNextLevelAcrossARestart()
		{
			CareerController career = GlobalManager.instance.careerController;
			// y1 starts at -1 and y2 below -1; after 3 and then 1 are saved for y1, the restart
			// keeps the 3 and lifts y2 to -1, while y3 stays below.
			Assert.Equal(-1, career.GetCareerModeByName("y1").starlevel);
			Assert.True(career.GetCareerModeByName("y2").starlevel < -1);

			career.SetCareerStarLevelByName("y1", 3);
			career.SetCareerStarLevelByName("y1", 1);
			RestartGame();

			// RestartGame replaces the controllers, so they are fetched again before reading back.
			career = GlobalManager.instance.careerController;
			Assert.Equal(3, career.GetCareerModeByName("y1").starlevel);
			Assert.Equal(-1, career.GetCareerModeByName("y2").starlevel);
			Assert.True(career.GetCareerModeByName("y3").starlevel < -1);
			Assert.Equal("y2", career.GetNextCareerNameByName("y1"));
		}

		[Fact]
		public void J20_PlayerInfoAndSettingsReadBackAfterARestart()
		{
			PlayerInfoController info = GlobalManager.instance.playerInfoController;
			info.SetCoin(120);
			info.SetDiamond(7);
			info.SetMusicVol(0.25f);
			info.SetShop_Head_Id(22);
			GlobalManager.instance.languageController.Name = "t";
			RestartGame();

			info = GlobalManager.instance.playerInfoController;
			Assert.Equal(120, info.GetCoin());
			Assert.Equal(7, info.GetDiamond());
			Assert.Equal(0.25f, info.GetMusicVol());
			Assert.Equal(22, info.GetShop_Head_Id());
			Assert.Equal("t", info.GetPlayerInfo().languageName);
			Assert.Equal("t", GlobalManager.instance.languageController.Name);
		}

		[Fact]
		public void SwitchingTheLanguageRaisesItsEventAndChangesTheTexts()
		{
			LanguageController language = GlobalManager.instance.languageController;
			string english = language.GetLanguageByID(5);
			int raised = 0;
			GlobalManager.instance.globalEventController.LanguageChangeEvent += () => raised++;

			language.Name = "s";

			Assert.Equal(1, raised);
			Assert.NotEqual(english, language.GetLanguageByID(5));
			Assert.False(string.IsNullOrEmpty(language.GetLanguageByID(5)));
		}
	}
}
