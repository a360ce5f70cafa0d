using UnityEngine;
using System.Collections;
using System.Xml; //增加有关xml操作的命名空间

public class PlayerData : MonoBehaviour
{
	
	/// <summary>
	/// Both URLs are read from GlobelMember.serverController when the component is created.
	/// </summary>
	private string uploadURL = GlobelMember.serverController.uploadUrl;
    private string downloadURL = GlobelMember.serverController.downUrl;
	
	/// <summary>
	/// The result of the last request that finished. Each method below returns its request's
	/// coroutine, so a caller yields on it and then reads this.
	/// </summary>
	public bool succeed;
	
	void Start () {
		
	}
	
	public Coroutine UploadPlayerData(XmlDocument xmlDoc, string id, string map)
	{
		succeed = false;
	    return StartCoroutine(UploadData( xmlDoc,  id,  map));
	}
	
	IEnumerator UploadData(XmlDocument doc, string id, string map)
	{
		if(doc == null)
        {
			// With no document, the coroutine yields once and succeed stays false.
			yield return false;
			succeed = false;
		}
        else
		{
			byte[] levelData = System.Text.Encoding.UTF8.GetBytes(doc.InnerXml); //转换xml格式文件，为UTF8的字节数组
	        DebugUtils.log("Byte is: " + System.Text.Encoding.UTF8.GetString(levelData));
			DebugUtils.log("Xml Data is: " + doc.InnerXml); 
            WWWForm form = new WWWForm(); 
			// The file is sent under the map name as its filename, along with game and user
			// fields, to the upload URL plus the id.
			form.AddBinaryData("file",levelData,map,"text/xml");
            form.AddField("gameID", GlobelMember.LoadLevel_Endless);          
            form.AddField("userID", ModelUser.getUID());
            WWW w = new WWW(uploadURL + id,form);
			yield return w;
			if (w.error != null)
                yield break;
			succeed = true;
		}		
	}
	
	public Coroutine UploadPlayerData( string id, string map)
	{
		succeed = false;
	    return StartCoroutine(UploadData( id,  map));
	}
	
	IEnumerator UploadData( string id, string map)
	{
		//获取当前这场游戏的文件
		XmlDocument doc = XmlIO.LoadXML("/Record/" + id, map, true, true);
		
		//没有文件
		if(doc == null)
        {
			yield return false;
			succeed = false;
		}
        else
		{
			byte[] levelData = System.Text.Encoding.UTF8.GetBytes(doc.InnerXml); //转换xml格式文件，为UTF8的字节数组
	        
            WWWForm form = new WWWForm(); 
			form.AddBinaryData("file",levelData,map,"text/xml");
            form.AddField("gameID", GlobelMember.LoadLevel_Endless);          
            form.AddField("userID", ModelUser.getUID());
			
            WWW w = new WWW(uploadURL + id,form);
			yield return w;
			if (w.error != null)
                yield break;
			succeed = true;
		}		
	}
	
	public Coroutine DownloadPlayerData( string id, string map)
	{
		succeed = false;
	    return StartCoroutine(DownloadData( id,  map));
	}
	
	IEnumerator DownloadData( string id, string map)
	{
		//先从网络下载记录文件
        WWW w = new WWW(downloadURL + "/userId/" + id + "/fileName/" + map);
        yield return w;

        //下载失败，返回错误
        if (w.error != null)
        {
            yield return false;
			succeed = false;
        }
        else
        {
			//下载成功后，为了方便读取，存储到指定的文件中
			succeed = true;
            XmlIO.SaveXML(w.text, "/Record/" + id, map);
        }
	}
	
	//从网络下载头像
	public Coroutine DownloadPlayerHeadPic(string id, string url)
	{
		succeed = false;
	    return StartCoroutine(DownloadHeadPic( id,  url));
	}
	
	IEnumerator DownloadHeadPic( string id, string url)
	{
		//先从网络下载头像
        WWW w = new WWW(url);
        yield return w;

        //下载失败，返回错误
        if (w.error != null)
        {
            yield return false;
			succeed = false;
        }
        else
        {
			//下载成功后，为了方便读取，存储到指定的文件中
			succeed = true;			
			// The downloaded image is re-encoded as PNG before it is written.
			System.IO.File.WriteAllBytes(XmlIO.GetDataPath() + "/Record/" + id + "/headPic.png", w.texture.EncodeToPNG());
        }
	}
	
	public IEnumerator AddPlayer(string id)
	{
		//为了该情况下的完整度 
		yield return DownloadPlayerData(id, "yeg1");
		if(!succeed)
			yield break;
		
		UserInfo info = new UserInfo();
		info.id = id;
		info.name = info.id;
		
		
		// LoadImage resizes the 2x2 texture. ReadAllBytes throws if no head picture has been saved
		// for this id.
		info.headPic = new Texture2D(2, 2);
		info.headPic.LoadImage(System.IO.File.ReadAllBytes(XmlIO.GetDataPath() + "/Record/" + id + "/headPic.png"));
		
		GlobelMember.playerList.Add(info);		
	}
}
