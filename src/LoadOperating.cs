/*
 * Downloads a player's recorded control XML by posting a file name built from the id, parses it,
 * and adds a UserInfo to GlobelMember.playerList. Each parsed file reports one unit to
 * LoadingScene.CheckDownloadProgress, which loads the game scene when all requested players have
 * reported. The head image downloads in its own coroutine, so headPic is set and the PNG saved
 * after the entry is already listed.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Collections;

public class LoadOperating:MonoBehaviour {

	private XmlDocument xdoc;
	public string myName;
	
	public bool readComplete;
	// Use this for initialization
	public void Start () {
	
	}

	public void  LoadPlayerOperating(string id){
		
		StartCoroutine(ReadFromNet(id));
	}

	IEnumerator ReadFromNet(string id){
		 // Example: id 42 requests NL_42_1_1.xml.
		 string theName = "NL_"+id+"_1_1.xml";
		 WWWForm form = new WWWForm();
		form.AddField("name",theName);
		 WWW xmlwww =new WWW("http://game-server.example/BodhiRun/downloadXML.php",form);
		yield return xmlwww;
		
		XmlDocument xdoc = new XmlDocument();
		xdoc.XmlResolver = null;
		xdoc.LoadXml(xmlwww.text);
		string filepath =Application.persistentDataPath+"/NL_"+myName+".xml";
		
		if(File.Exists(filepath)){
			File.Delete(filepath);
		}
		xmlDocReader(xdoc);
	}

	void ReadFromLocal(){
		
		
		string playerName = "NL_"+myName+".xml";
		string filepath =Application.persistentDataPath+"/"+playerName;
		if(File.Exists(filepath))
			
		{
			
		}
		XmlDocument xdoc = new XmlDocument();
		xdoc.Load(filepath);
		xmlDocReader(xdoc);
	}

	void xmlDocReader(XmlDocument xdoc){
		XmlNodeList node = xdoc.SelectSingleNode("controlRecord").ChildNodes;
		UserInfo userInfo = new UserInfo();
			foreach(XmlElement xe in node)
			{				
				// Only name, image and Index children are handled, and others are skipped.
				if(xe.Name == "name"){			
					userInfo.name = xe.InnerText;
					
				} 
				else if(xe.Name == "image")
				{
	
						StartCoroutine(DownloadThing(userInfo ,xe.InnerText));

				} 
				else if(xe.Name == "Index")
				{
					OperaRecord record = new OperaRecord();
					string entry = xe.InnerText;
					// The first underscore-separated field is the time, so "1.5_x" parses as 1.5.
					string[] fields = entry.Split('_');
					record.time = float.Parse(fields[0]);
					    		
				}

			}
		GetComponent<LoadingScene>().CheckDownloadProgress(1);
	    GlobelMember.playerList.Add(userInfo);
		readComplete = true;
	}

	//下载图片
	IEnumerator DownloadThing(UserInfo ui,string url)
	{

			WWW headImage = new WWW(url);
			yield return headImage;
		
		//创建图片并储存
		SaveTextureToFile(headImage.texture,ui.name);
		ui.headPic = headImage.texture;

	}
	//保存图片到本地
	void SaveTextureToFile(Texture2D myTexture,string userName)
	{
		
		string picName = Application.persistentDataPath + "/"+userName+".png";
		// Skips a user name that resolves outside the data folder, such as one containing "../",
		// so the PNG is written only inside it.
		if(!IsInsideFolder(Application.persistentDataPath, picName))
		{
			return;
		}
		File.WriteAllBytes(picName, myTexture.EncodeToPNG());	
	}

	private static bool IsInsideFolder(string baseFolder, string path)
	{
		// The trailing separator stops a sibling such as "data2" from passing a StartsWith test
		// against "data".
		string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.Ordinal);
	}

	IEnumerator LoadTexture(UserInfo ui)
	{
		string filepath ="file://"+Application.persistentDataPath+"/"+ui.id+".png";

			WWW headImage = new WWW(filepath);
			yield return headImage;
			ui.headPic = headImage.texture;
	}
}
