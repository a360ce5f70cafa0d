using UnityEngine;
using System.Xml;

/// <summary>
/// Records the local runner's run: each tap (time, position, world) and each pickup (name, value).
/// When the run ends it writes the record that NewFingerControl.LoadRecord reads back, as
/// Record/&lt;player id&gt;/&lt;map&gt; through XmlIO.
/// </summary>
public class Recorder : MonoBehaviour {
	
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, "GameOver");
		NotificationCenter.DefaultCenter.AddObserver(this, "FinishGameLoop");
		
		// An endless run reloads the scene for each new world and keeps its records; any other start
		// is a new run and begins with none.
		if(IsLocalRunner() && GlobelMember.isFirstTimeInGamePlayScene)
		{
			GlobelMember.player.operaRecords.Clear();
			GlobelMember.player.toolRecords.Clear();
		}
	}
	
	//记录一次操作（起跳）
	public void AddOperaRecord(float time, Vector3 position)
	{
		if(!IsLocalRunner())
			return;
		
		OperaRecord op = new OperaRecord();
		op.time = time;
		op.position = position;
		// The world is the first letter of the map in play, which the replay compares against.
		op.world = GlobelMember.LoadedLevel.Substring(0,1);
		GlobelMember.player.operaRecords.Add(op);
	}
	
	//记录一次道具（坐骑的种类）
	public void AddToolRecord(string tool, string val)
	{
		if(!IsLocalRunner())
			return;
		
		ToolRecord tr = new ToolRecord();
		// The record line is "tool_val", so an underscore in the name would move the value.
		tr.tool = tool.Replace("_", string.Empty);
		tr.val = val;
		GlobelMember.player.toolRecords.Add(tr);
	}
	
	private bool IsLocalRunner()
	{
		return name == "Bodhi" && !GetComponent<NewFingerControl>().isAI;
	}
	
	//死亡或者中途退出
	private void GameOver()
	{
		SaveRecord();
	}
	
	//通关
	private void FinishGameLoop()
	{
		SaveRecord();
	}
	
	/// <summary>
	/// Writes the run under the map that LoadRecord looks it up by (the endless map in endless
	/// mode, the level otherwise): once where the replay reads it and once in the persistent data
	/// where records are uploaded from.
	/// </summary>
	private void SaveRecord()
	{
		if(!IsLocalRunner())
			return;
		
		UserInfo info = GlobelMember.player;
		bool isEndless = GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless();
		string map = isEndless ? GlobelMember.LoadedEL : GlobelMember.LoadedLevel;
		if(string.IsNullOrEmpty(map))
			return;
		
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("root");
		doc.AppendChild(root);
		
		AddNode(doc, root, "deadinfo", DeadInfo.GetDeadType().ToString());
		AddNode(doc, root, "rundistant", RunDistant.GetRunDistant().ToString());
		AddNode(doc, root, "rundis", info.curRundis.ToString());
		foreach(string s in info.suit)
		{
			AddNode(doc, root, "suit", s);
		}
		// "time,x_y,world"; z is not kept, the replay puts it back.
		foreach(OperaRecord op in info.operaRecords)
		{
			AddNode(doc, root, "opera", op.time + "," + op.position.x + "_" + op.position.y + "," + op.world);
		}
		foreach(ToolRecord tr in info.toolRecords)
		{
			AddNode(doc, root, "tool", tr.tool + "_" + tr.val);
		}
		
		XmlIO.SaveXML(doc, "Record/" + info.id, map);
		XmlIO.SaveXML(doc, "Record/" + info.id, map, 1);
	}
	
	private void AddNode(XmlDocument doc, XmlElement root, string nodeName, string text)
	{
		XmlElement node = doc.CreateElement(nodeName);
		node.InnerText = text;
		root.AppendChild(node);
	}
}
