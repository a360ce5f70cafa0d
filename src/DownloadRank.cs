/*
 * Posts a fixed name to the rank service and appends each returned name and score to
 * GlobelMember.rankList. It then creates one GlobelScoreLabel per list entry under theGrid.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

public class DownloadRank : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(DownloadFriendsList());
	}

	IEnumerator DownloadFriendsList()
	{
		WWWForm form = new WWWForm();

		form.AddField("name","sampleuser");
		WWW w = new WWW("http://game-server.example/api/getRank.php",form);

		XmlDocument xdoc = new XmlDocument();
		xdoc.XmlResolver = null;
		yield return w;

		xdoc.LoadXml(w.text);
		xmlDocReader(xdoc);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void xmlDocReader(XmlDocument xdoc){

		XmlNodeList xnl = xdoc.SelectSingleNode("root").ChildNodes;

		foreach(XmlElement xe in xnl){
			RankUser aRank = new RankUser();

			foreach(XmlElement x in xe.ChildNodes){
				if(x.Name == "name"){
					aRank.name = x.InnerText;
				}
				if(x.Name == "score"){
					aRank.score = x.InnerText;
				}
			}
			GlobelMember.rankList.Add(aRank);
			aRank = null;
		}
		//set friens board
		Creatmembers();
	}
	
	void Creatmembers()
	{
		Transform GridP = GameObject.Find("theGrid").transform;
		int i = 0;
		foreach(RankUser ru in GlobelMember.rankList)
		{
			i++;
			GameObject Label = (GameObject)Instantiate(Resources.Load("GlobelScoreLabel"));	
			// i counts from 1, giving each label its position in the list, which follows the order
			// of the reply.
			Label.GetComponent<ScoreRank>().SetLabel(ru.name,ru.score,i);
			Label.transform.parent = GridP;
		}
		// Tells UIGrid to lay out the newly added children.
		GridP.GetComponent<UIGrid>().repositionNow = true;
	}
}
