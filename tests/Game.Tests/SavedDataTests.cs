/*
 * Checks that XML and player data written through the game's save paths come back intact, both
 * directly and after RestartGame. It also checks that absent or corrupt saves give null or default
 * values. Each test writes, reloads and compares. The third test also overwrites the stored player
 * and career strings with cut-off JSON to force the fallback path.
 */
using System.Xml;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SavedDataTests : GameTest
	{
		[Fact]
		public void J20_XmlSavedBySaveXmlReadsBackOnTheAndroidPathAndAMissingFileIsNull()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Level name=\"y1\"><Floor x=\"1.5\" type=\"CreatFloor\" /></Level>");
			XmlIO.SaveXML(doc, "TestXml", "saved");

			// The read below goes through the Android branch of LoadXML, so the platform is
			// asserted first; on another platform this test would cover a different path.
			Assert.Equal(RuntimePlatform.Android, Application.platform);
			XmlDocument back = XmlIO.LoadXML("TestXml", "saved");

			Assert.Equal(doc.InnerXml, back.InnerXml);
			Assert.Null(XmlIO.LoadXML("TestXml", "missing"));
		}

		[Fact]
		public void J20_AFileSavedOnThePhoneReadsBackAfterARestartAndAMissingOneIsNull()
		{
			// The trailing 1 here and the two flags on the reads select the phone-storage variant,
			// which is the one that must survive the restart.
			XmlIO.SaveXML("<record user=\"u1\"><t>0.5</t></record>", "Record/u1", "el3", 1);
			RestartGame();

			Assert.Equal("<record user=\"u1\"><t>0.5</t></record>", XmlIO.LoadXML("Record/u1", "el3", false, true).InnerXml);
			Assert.Null(XmlIO.LoadXML("Record/u1", "el4", false, true));
		}

		[Fact]
		public void J20_TheRestOfThePlayerInfoReadsBackAndAnUnreadableSaveStartsAfresh()
		{
			PlayerInfoController info = GlobalManager.instance.playerInfoController;
			info.SetSoundVol(0.35f);
			info.SetShop_Boby_Id(33);
			info.SetIsStudy(false);
			info.SetLoginTime(4);
			info.SetLastLoginTime(new System.DateTime(2024, 5, 6, 7, 8, 9));
			info.SetPlayerInfo("shop_3", 2);
			RestartGame();

			info = GlobalManager.instance.playerInfoController;
			Assert.Equal(0.35f, info.GetSoundVol());
			Assert.Equal(33, info.GetShop_Boby_Id());
			Assert.False(info.GetIsStudy());
			Assert.Equal(4, info.GetLoginTime());
			Assert.Equal(new System.DateTime(2024, 5, 6, 7, 8, 9), info.GetLastLoginTime());
			Assert.Equal(2, info.GetPlayerInfo().shop_3);

			// Both strings stop mid-value, so parsing fails. The restart then has to log the
			// failure and start a fresh record, seen as the study flag back on and an unplayed
			// career level at -1.
			PlayerPrefs.SetString(GlobalConfig.PLAYER_INFO_KEY, "{\"coin\":");
			PlayerPrefs.SetString(GlobalConfig.CAREER_INFO_KEY, "[1,");
			RestartGame();

			Assert.True(GlobalManager.instance.playerInfoController.GetIsStudy());
			Assert.Equal(-1, GlobalManager.instance.careerController.GetCareerModeByName("e1").starlevel);
			Assert.True(Logged("playerInfo can not be read"));
			Assert.True(Logged("careerInfo can not be read"));
		}
	}
}
