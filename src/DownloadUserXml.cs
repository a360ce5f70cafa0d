/*
 * Downloads the XML for a fixed player name and saves it to persistentDataPath.
 * StartDownloadPlayersXML and DownloadX both lead to ReadFromNet. The reply is parsed before the
 * old file is deleted, so a reply that fails to parse leaves the existing file in place.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

public class DownloadUserXml : MonoBehaviour 
{
	XmlDocument xdoc;
	public bool readComplete;
	public float progress;
	public void  Start()
	{
	}
	
	public void StartDownloadPlayersXML()
	{
		DownloadX();
	}
	
	public void DownloadX()
	{
		StartCoroutine(ReadFromNet("user1"));
	}
	
	IEnumerator ReadFromNet(string myName)
	{
		string theName = "NL_" + myName + ".xml";
		
		WWWForm form = new WWWForm();

		form.AddField("name", theName);
		
		WWW xmlwww = new WWW("http://game-server.example/api/downloadXML.php",form);
	

		yield return xmlwww;
		
		XmlDocument xdoc = new XmlDocument();
		xdoc.XmlResolver = null;
		
		xdoc.LoadXml(xmlwww.text);
		string filepath = Application.persistentDataPath+"/NL_" + myName + ".xml";
		//确保 不会有文件残留 
		if(File.Exists(filepath)){
			File.Delete(filepath);
		}
		
		xdoc.Save(filepath);
		
	}
}
