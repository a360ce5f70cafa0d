/*
 * Asks a version server for the latest version on start and whenever the app resumes. A version
 * prompt is shown when the reply's version is greater than versioncode. isGeting blocks
 * overlapping requests until the reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class VersionManage : MonoBehaviour {
	
	private int appid = 20001;
	private int versioncode = 0;
	private string url = "http://vm.studio.example/";
	
	private VersionView version;

	private bool isGeting = false;

	void Start () {
		CallPHPVersion();
	}
	
	void Update () {
	
	}

	void OnApplicationPause (bool isPause) {
		if(!isPause)
		{
			CallPHPVersion();
		}
	}

	private void CallPHPVersion () {

		// Nothing is sent while a request is in flight or while there is no network.
		if(!isGeting && Application.internetReachability != NetworkReachability.NotReachable)
		{
		
		isGeting = true;

		WWWForm form = new WWWForm();
		form.AddField("appid", appid);
		// The lang field is sent only for the SCN language.
		if(GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName == GlobalConfig.SCN){
			form.AddField("lang", "cn");
		}

		GlobalManager.instance.wwwServer.callServerPost(url,form,CallPHPVersionBack);
		
		}
	}
	
	private void CallPHPVersionBack (WWW www) {
		isGeting = false;
		
		// Check for any errors
		if (www.error == null) {
		
		string jsonStr = www.text;
		Debug.Log(string.Empty+jsonStr);
		if(!string.IsNullOrEmpty(jsonStr))
		{
			var dic = JsonReader.Deserialize<Dictionary<string,object>>(jsonStr);
			if(dic != null && dic.ContainsKey("version"))
			{
				int currVersion = Convert.ToInt32(dic["version"].ToString());
				// versioncode is 0, so any positive version in the reply opens the prompt.
				if(currVersion > versioncode)
				{
					if(version == null)
					{
						// The prompt prefab is loaded once and reused on later replies.
						version = AlnotixTools.loadPrefab("alnotix/version/Prefab_Version").GetComponent<VersionView>();
					}
					
					if(version != null)
					{
						version.init(dic.ContainsKey("title")?dic["title"].ToString():string.Empty,//title
						             dic.ContainsKey("dec")?dic["dec"].ToString():string.Empty,//dec
						             dic.ContainsKey("url")?dic["url"].ToString():"http://www.baidu.com");//url
					}
				}

			}
		}
		}
	}
}
