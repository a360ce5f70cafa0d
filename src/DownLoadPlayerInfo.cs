using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
// 用于_方便获得所有的玩家信息，并且头像下载到本地，然后加载用于显示好友列表上
public class DownLoadPlayerInfo : MonoBehaviour {
	private int totalFriendsCount;
	private string state = "loading...";
	public GameObject item;
	/// <summary>
	/// Each friend decrements a counter, and the list is shown when the counter reaches 0. An empty
	/// list is shown at once.
	/// </summary>
	public void GetAllFriends()
	{
		totalFriendsCount = GlobelMember.playerList.Count;
		if(totalFriendsCount == 0)
			ShowFriends();
		foreach(UserInfo ui in GlobelMember.playerList)
		{
			string path = Application.persistentDataPath+"/"+ui.name+".png";		
			
			// Names that are not valid file names are never cached and are downloaded every time.
			if(!IsPlainFileName(ui.name) || !File.Exists(path))
			{
				StartCoroutine(DownloadThing(ui));
			
			}
			else
			{
				StartCoroutine(LoadTexture(ui));
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	IEnumerator DownloadThing(UserInfo ui)
	{
		
		WWW headImage = new WWW("http://game-server.example/api/userImage/HI_" + ui.name + ".jpg");
		
		yield return headImage;
		
		// A name that is not valid as a file name, or a failed download, is not saved, but the
		// texture is still used.
		if(string.IsNullOrEmpty(headImage.error))
			SaveTextureToFile (headImage.texture, ui.name);
		
		ui.headPic = headImage.texture;
		
		
		
		
		
		CheckRemainCount();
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
		string fileName = name + ".png";
		return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
	}
	
	
	IEnumerator LoadTexture(UserInfo ui)
	{
		
		string filepath = "file://" + Application.persistentDataPath+"/"+ui.name+".png";
		WWW headImage = new WWW(filepath);
		
		yield return headImage;
		
		
		ui.headPic = headImage.texture;
		
		
		
		CheckRemainCount();
	}
	
	void CheckRemainCount()
	{
		totalFriendsCount--;
		if(totalFriendsCount == 0)
		{
			
			ShowFriends();
		}
	}
	
	void ShowFriends()
	{
		state = string.Empty;
		GameObject.Find("loading").transform.FindChild("text").GetComponent<UILabel>().text = state;
		
		for(int i = 0; i< GlobelMember.playerList.Count;i++)
		{
				GameObject card = Instantiate(item, item.transform.position, item.transform.rotation) as GameObject;
				card.transform.parent = this.transform;
				
				card.GetComponent<MakeFriendCard>().SetFriendsInfo(GlobelMember.playerList[i]);
				// The table repositions once, after the last card is added.
				if(i == GlobelMember.playerList.Count - 1)
					GetComponent<UITable>().repositionNow = true;
		}
		
	}
	
	public void removeAll(){
		
		if(transform.GetChildCount() != 0)
		{
			foreach(Transform t in transform){		
				Destroy(t.gameObject);
			}
			
		}
	}
}
