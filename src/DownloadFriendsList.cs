/*
 * Fetches the friend list for the userID stored in PlayerPrefs and turns each XML entry into a
 * UserInfo added to GlobelMember.playerList. It then creates one FriendsLabel per list entry under
 * theGrid. Head images load in their own coroutines, either from a PNG cached per ID in
 * persistentDataPath or from the entry's url. Labels are therefore built before headPic is set.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;

//利用这个脚本 能获得_好友列表的完整信息
//主要是对返回的 xml数据做解_释然后 保存_为UserInfo列表 供其他程序调用
//具体 完整信息指的是 用户的ID 用户的名字 用户的头像url
public class DownloadFriendsList : MonoBehaviour {

	string downloadUser = "http://game-server.example/api/GetFriends.php?";
	
	void Start () {
		
		StartCoroutine(downloadFriend());
	}
	
	IEnumerator downloadFriend()
	{
		WWWForm form = new WWWForm();
		
		string ID = PlayerPrefs.GetString("userID");
		
		form.AddField("userID",ID);
		WWW www = new WWW(downloadUser,form);
		
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		
		XmlDocument xdoc = new XmlDocument();
		// A null resolver stops external DTDs and entities from being fetched during parsing.
		xdoc.XmlResolver = null;
		
		xdoc.LoadXml(www.text);
		
		xmlDocReader(xdoc);
	}
	
	void xmlDocReader(XmlDocument xdoc){
		
		// Expects root, then entries, each holding id, name, level and url elements. level must
		// parse as an int, or int.Parse throws.
		XmlNodeList xnl = xdoc.SelectSingleNode("root").ChildNodes;
		
		foreach(XmlElement xe in xnl){
			
			UserInfo ui = new UserInfo();
			string url = string.Empty;
			string id = string.Empty;
			
			foreach(XmlElement x in xe.ChildNodes){
				if(x.Name == "id"){
					ui.id = x.InnerText;
					id = x.InnerText;
				}
				if(x.Name == "name"){
					ui.name = x.InnerText;
				}
				if(x.Name == "level"){
					ui.level = int.Parse ( x.InnerText);
				}
				if(x.Name == "url"){
					url = x.InnerText;
				}
			}
			loadImage(id,url,ui);
			// Entries are appended, so the shared list is not cleared between runs.
			GlobelMember.playerList.Add(ui);
			ui = null;
		}
		CreatFriendCard();
	}


	
	void loadImage(string ID, string URL, UserInfo ui)
	{
		string path = Application.persistentDataPath+"/" + ID + ".png";
		
		// An ID that is not a valid file name is always downloaded and never cached.
		if(!IsPlainFileName(ID) || !File.Exists(path))
		{
			StartCoroutine(downLoadImage(URL,ID, ui));
		}
		else
		{
			StartCoroutine(LoadTexture(ID, ui));
		}
	}
	IEnumerator downLoadImage(string url, string ID, UserInfo ui){
		
		WWW image = new WWW(url);
		yield return image;
		// A failed download is not cached, but its texture is still assigned.
		if (string.IsNullOrEmpty(image.error))
			SaveTextureToFile (image.texture, ID);
		ui.headPic = image.texture;
	}
	
	IEnumerator LoadTexture(string ID, UserInfo ui)
	{
		
		string filepath = "file://" + Application.persistentDataPath+"/" + ID + ".png";
		WWW headImage = new WWW(filepath);
		
		yield return headImage;
		
		ui.headPic = headImage.texture;
	}
	
	void SaveTextureToFile(Texture2D myTexture, string userName)
	{
		if(!IsPlainFileName(userName))
		{
			return;
		}
		string path = Application.persistentDataPath+"/"+userName+".png";
		System.IO.File.WriteAllBytes(path, myTexture.EncodeToPNG());
	}
	
	private static bool IsPlainFileName(string name)
	{
		// The extension is added before checking, so the test covers the exact file name that is
		// written.
		string fileName = name + ".png";
		return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
	}
	
	void CreatFriendCard()
	{
		Transform GridP = GameObject.Find("theGrid").transform;
		int i = 0;
		foreach(UserInfo ui in GlobelMember.playerList)
		{
			i++;
			GameObject Label = (GameObject)Instantiate(Resources.Load("FriendsLabel"));		
			Label.GetComponent<FriendLabelSet>().SetFLabel(ui.name);
			Label.transform.parent = GridP;
		}
		GridP.GetComponent<UIGrid>().repositionNow = true;
	}
}
