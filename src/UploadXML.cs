/*
 * On start, uploads the player's saved level file to the game server. It builds the name NL_ plus
 * the player id plus _1_1.xml, stops if that file is absent from persistent data, loads it as XML
 * and posts its markup as a UTF-8 file field. Any request error is printed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;

public class UploadXML : MonoBehaviour {
	
	private GameObject bd;
	private string feedback;
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine("UploadLevel");
	}
	
	//NL_testid_1_1.xml

	IEnumerator UploadLevel(){
		
		string theName=GlobelMember.player.id;
		
		string fileName = "NL_"+theName+"_1_1"+".xml";
		
		//     store data on device          application/data   
		string filepath=Application.persistentDataPath+"/"+fileName;
		
		// Nothing is uploaded until the level file has been saved.
		if(!File.Exists(filepath)){
			yield break;
		}
				
		
		XmlDocument xmlDoc=new  XmlDocument();
		// A null resolver keeps Load from fetching external DTDs or entities that the file refers
		// to.
		xmlDoc.XmlResolver = null;
	    xmlDoc.Load(filepath);
		


		
		byte[] levelData=Encoding.UTF8.GetBytes(xmlDoc.InnerXml);
		
		
		WWWForm form = new WWWForm();
		
		form.AddBinaryData("file", levelData,fileName,"text/xml");
		
		
		WWW w = new WWW("http://game-server.example/BodhiRun/uploadXML.php", form);
		
		
		yield return w;
		if (w.error != null)
		{
			print ("error");
			print(w.error);
		} 
		
	}
	
	
	
	
}
