/*
 * Requests the level's friend list as a semicolon-separated reply and starts a LoadOperating
 * download for each entry. When CheckDownloadProgress counts them down to zero, it loads
 * MainGame3D asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoadingScene : MonoBehaviour
{
	
	AsyncOperation async;

	GameObject go;
	
	float startx;

	float starty;

	float startz;
	private float percent;

	private int totalCount;
	// Use this for initialization
	void Start ()
	{		
		StartCoroutine(loadLevelPlayers());
	}
	
	

	IEnumerator loadLevelPlayers ()
	{
		
		WWWForm form = new WWWForm();
		form.AddField("userID","demo_user_0001");
		form.AddField("currentLevel","1.1");
		WWW loadPlayers =  new WWW("http://game-server.example/BodhiRun/GetLevelFriends.php",form);
		yield return loadPlayers;
		string[] feedBack = loadPlayers.text.Split(';');
		// The last split piece is not counted: "a;b;" gives three pieces, two downloads and a
		// totalCount of 2.
		totalCount = feedBack.Length - 1;
		for (int i = 0; i < feedBack.Length - 1; i++) {			
			GetComponent<LoadOperating>().LoadPlayerOperating(feedBack[i]);
		}
	}

	IEnumerator loadScene ()
	{
		async = Application.LoadLevelAsync("MainGame3D");
		yield return async;
	}

	public void CheckDownloadProgress (int del)
	{		
		totalCount -= del;
		if (totalCount == 0) {
			StartCoroutine(loadScene());
		}
	}

}
