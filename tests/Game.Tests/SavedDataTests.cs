using System.Xml;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SavedDataTests : GameTest
	{
		[Fact]
		public void J20_XmlSavedBySaveXmlReadsBackOnTheAndroidPath()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Level name=\"y1\"><Floor x=\"1.5\" type=\"CreatFloor\" /></Level>");
			XmlIO.SaveXML(doc, "TestXml", "saved");

			Assert.Equal(RuntimePlatform.Android, Application.platform);
			XmlDocument back = XmlIO.LoadXML("TestXml", "saved");

			Assert.Equal(doc.InnerXml, back.InnerXml);
		}
	}
}
