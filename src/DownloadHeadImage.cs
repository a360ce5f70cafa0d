using UnityEngine;
using System.Collections;

public class DownloadHeadImage : MonoBehaviour {
	public string userName;
	// Use this for initialization
	void Start () {
		StartCoroutine(DownloadThing());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator DownloadThing()
	{
		
		WWW headImage = new WWW("http://game-server.example/api/userImage/HI_" + userName + ".jpg");
		
		yield return headImage;
		
		transform.FindChild("Object01").renderer.material.mainTexture = headImage.texture;
	}
}
