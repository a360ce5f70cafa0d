/*
 * Drives one runner either from live input or by replaying a stored record. For a human, the space
 * key or the "JumpEvent" notification leads to DoJumpStuff, which jumps, or jumps off while in the
 * wave state. Each press by the object named "Bodhi" is logged through Recorder with the current
 * recordTime and position. For an AI, a LoadRecord overload fills info's operation and tool lists
 * from XML, and FixedUpdate replays each operation once recordTime reaches its time. When the
 * operations for the current world run out, InActiveAI saves the next index and deactivates the
 * AI, or marks it dead and destroys it when none are left.
 */
using UnityEngine;

using System.Xml; //增加有关xml操作的命名空间

public class NewFingerControl : MonoBehaviour
{
    /// <summary>
    /// For a non-AI object Start replaces this with GlobelMember.player. An AI must have it
    /// assigned before Start, because Start reads its id and operation list.
    /// </summary>
    public UserInfo info; //玩家信息
	
	private BodhiControl control;//绑定的状态机脚本
	private Recorder recorder;//绑定的记录器脚本
	
	/// <summary>
	/// Only human jumps through JumpEvent check this; AI replay calls JumpPress and JumpOff
	/// directly.
	/// </summary>
	public bool canControl = true;//控制是否可以让bodhi起跳
	
	/// <summary>
	/// Every LoadRecord overload sets this to true. It switches FixedUpdate between replaying
	/// records and accumulating run distance.
	/// </summary>
	public bool isAI;//是否AI
	
	void Start () 
	{
        NotificationCenter.DefaultCenter.AddObserver(this, "InActiveAI");
		
		NotificationCenter.DefaultCenter.AddObserver(this, "JumpEvent");

        NotificationCenter.DefaultCenter.AddObserver(this, "CameraFadeEffectOver");
			
		control = GetComponent<BodhiControl>();
		recorder = GetComponent<Recorder>();		
		
		if(!isAI)
			info = GlobelMember.player;				

		// In endless mode the object named "Bodhi" also gets an NPC component.
		if (GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless() && name == "Bodhi")
        {
            gameObject.AddComponent<NPC>();
        }

        // Recording and replay both measure operation times from this zero, so a stored time of
        // 1.2 fires 1.2 seconds of unpaused fixed steps after Start.
        if (name == "Bodhi")
            info.recordTime = 0;

        // An AI resumes from the index InActiveAI saved for its id on an earlier map. If that
        // index is already past the end, its recording is used up and the object is removed.
        if(isAI && name == "Bodhi")
		{
			//读取在该张图上的索引
			info.operaRecordsIndex = UserTempData.GetOperateIndex(info.id);
			
			//如果他已经通关
			if(info.operaRecordsIndex >= info.operaRecords.Count)
				Destroy(gameObject);				
		}			
			
		gameObject.AddComponent<InvisibilityCloak>();
		
	}
	
	/// <summary>
	/// Ignored while time is frozen, for an AI, while BodhiControl reports pause or justGo is
	/// false, and while canControl is false.
	/// </summary>
	public void JumpEvent(){		
		if(Time.timeScale == 0)
			return;
		
		if(isAI || GetComponent<BodhiControl>().IsPause() || !GetComponent<BodhiControl>().justGo || !canControl)
			return;
		
		DoJumpStuff();
	}
	
    void Update()
    {
        if (Input.GetKeyDown("space")) JumpEvent();
    }

	void FixedUpdate () 
	{		
		// Only the object named "Bodhi" replays or measures distance, and recordTime does not
		// advance while paused or before justGo.
		if(GetComponent<BodhiControl>().IsPause() || name != "Bodhi" || !GetComponent<BodhiControl>().justGo)
			return;
		
		if(isAI)
		{			
			if(info.operaRecordsIndex < info.operaRecords.Count)
			{
				// At most one record fires per tick. With record times 1.20 and 1.21 and a 0.02
				// step, the second fires on the following tick, once recordTime has moved past
				// 1.21.
				if(info.recordTime >= info.operaRecords[info.operaRecordsIndex].time)
				{
					// In these ride states the root object is moved, and the root's
					// NewFingerControl jumps instead of this one.
					if(control.theRunState == bodhiRunState.ostrich || control.theRunState == bodhiRunState.rabbit 
						|| control.theRunState == bodhiRunState.motorcycle ||control.theRunState == bodhiRunState.skateboard
						|| control.theRunState == bodhiRunState.skateboardEnter)
					{
						transform.root.position = info.operaRecords[info.operaRecordsIndex].position;
						transform.root.GetComponent<NewFingerControl>().JumpPress();
					}
					else
					{				
						// The runner is placed at the recorded position before each input, so the
						// replay acts from the point where the press was recorded.
						transform.position = info.operaRecords[info.operaRecordsIndex].position;		
						if(control.theRunState != bodhiRunState.wave)
							JumpPress();
						else
							JumpOff();
					}

					info.operaRecordsIndex++;
					//在当前关卡的操作已经完成	
					if(info.operaRecordsIndex >= info.operaRecords.Count || info.operaRecords[info.operaRecordsIndex].world != GlobelMember.LoadedLevel.Substring(0,1))
					{					
						InActiveAI();	
					}
				}
			}
			else  //只有进入下一张图才会走这个逻辑
			{
				// This branch runs only when the index is already past the end. In a ride state
				// the whole root hierarchy is destroyed together with the rider.
				if(control.theRunState == bodhiRunState.ostrich || control.theRunState == bodhiRunState.rabbit 
						|| control.theRunState == bodhiRunState.motorcycle ||control.theRunState == bodhiRunState.skateboard
						|| control.theRunState == bodhiRunState.skateboardEnter)
				{
					SetPlayerToDeath();
					Destroy(transform.root.gameObject);
				}
				else
				{
					SetPlayerToDeath();
					Destroy(gameObject);
				}
			}
		} 
		else 
		{
			// Adds horizontal velocity times the fixed step. For example, 300 units per second
			// over 0.02 seconds adds 6.
			info.curRundis += rigidbody.velocity.x * Time.fixedDeltaTime;            
		}
		info.recordTime += Time.fixedDeltaTime;
	}
	
	/// <summary>
	/// Only the Began phase counts, so a finger held on the screen causes a single action.
	/// </summary>
	public void DoJumpStuff(Touch touch)
	{			
		//不携带任何道具的时候，屏幕单击，跳跃
		if(touch.phase == TouchPhase.Began)
		{	
			if(control.theRunState != bodhiRunState.wave)
				JumpPress();
			else
				JumpOff();
		}
	}
	
	public void DoJumpStuff()
	{
		if(control.theRunState != bodhiRunState.wave)
			JumpPress();
		else
			JumpOff();
	}
	
	public void JumpOff()
	{	
		// An AI in the wave state jumps off at once. A human jumps off only while the "wave"
		// animation plays, and that press is recorded for Bodhi.
		if(isAI && control.theRunState == bodhiRunState.wave)
			GetComponent<BodhiControl>().BodhiJumpOff();
		else if(animation.IsPlaying("wave"))
		{		
			if(name == "Bodhi")	
				recorder.AddOperaRecord(info.recordTime, transform.position);
			GetComponent<BodhiControl>().BodhiJumpOff();
		}
	}

	public void JumpPress()
	{		
        // Nothing happens in the nun, shootJumpDown, shoot or victory states. Otherwise a human
        // Bodhi's press is recorded before the jump.
        if (control.theRunState != bodhiRunState.nun && control.theRunState != bodhiRunState.shootJumpDown && control.theRunState != bodhiRunState.shoot && control.theRunState != bodhiRunState.victory)
		{
			if(!isAI && name == "Bodhi")
			{
				recorder.AddOperaRecord(info.recordTime, transform.position);
			}
			GetComponent<BodhiControl>().BodhiJump();			
		}
	}
	
	/// <summary>
	/// With signal 0 this calls BodhiJumpOff(0); any other value calls the parameterless form.
	/// Neither branch records the press.
	/// </summary>
	public void JumpOff(int signal)
	{
		if (animation.IsPlaying("wave"))
		{
			if (signal == 0)
			{
				GetComponent<BodhiControl>().BodhiJumpOff(0);
			}
			else
			{
				GetComponent<BodhiControl>().BodhiJumpOff();
			}			
		}
	}

	/// <summary>
	/// Uses the same state filter as JumpPress(), records nothing, and passes 0 to BodhiJump only
	/// when signal is 0.
	/// </summary>
	public void JumpPress(int signal)
	{
        if (control.theRunState != bodhiRunState.nun && control.theRunState != bodhiRunState.shootJumpDown && control.theRunState != bodhiRunState.shoot && control.theRunState != bodhiRunState.victory)
		{
			if (signal == 0)
			{
				GetComponent<BodhiControl>().BodhiJump(0);
			}
			else
			{
				GetComponent<BodhiControl>().BodhiJump();
			}			
		}
	}

	/// <summary>
	/// Forwards 0 when signal is 0 and 1 for any other value.
	/// </summary>
	public void DoJumpStuff(Touch touch, int signal)
	{
		//不携带任何道具的时候，屏幕单击，跳跃
        if (touch.phase == TouchPhase.Began)
		{
			if (control.theRunState != bodhiRunState.wave)
			{
				if (signal == 0)
				{
					JumpPress(0);
				}
				else
				{
					JumpPress(1);
				}				
			}
			else
			{
				if (signal == 0)
				{
					JumpOff(0);
				}
				else
				{
					JumpOff(1);
				}
			}
		}
	}
	
	/// <summary>
	/// The record arrives as a bare XML fragment, so a declaration is prepended before parsing. A
	/// null XmlResolver stops the parser from fetching external resources.
	/// </summary>
	public void LoadRecord(string strRecord)
	{
		isAI = true;
		
	     string strXML_Declaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        
        strXML_Declaration += strRecord;
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
        doc.LoadXml(strXML_Declaration);
		
		if(doc == null)
            return;
				
		// The operation and tool lists are replaced on each load, but suit entries are appended to
		// the existing list.
		info.operaRecords = new System.Collections.Generic.List<OperaRecord>();
		info.toolRecords = new System.Collections.Generic.List<ToolRecord>();
		XmlNodeList list = doc.SelectSingleNode("root").ChildNodes;
		
		// Child elements with other names are skipped. An "opera" text such as "3.5,120_40,a"
		// gives time 3.5, position (120, 40) at a fixed z, and world "a". A "tool" text has the
		// form "name_value".
		foreach (XmlElement xn in list) 
		{
		    switch(xn.Name)
			{
				case "deadinfo":
					info.deadType = int.Parse(xn.InnerText);
					break;
				case "rundistant":
					info.runDistant = int.Parse(xn.InnerText);
					UserRunData.SavePlayerRunDistant(info.id, info.runDistant);					
					break;
				case "rundis":
					info.rundis = float.Parse(xn.InnerText);
					break;
				case "suit":
					info.suit.Add(xn.InnerText);
					break;
				case "opera":
					OperaRecord op = new OperaRecord();
					op.time = float.Parse(xn.InnerText.Split(',')[0]);
					string pos = xn.InnerText.Split(',')[1];
					op.position = new Vector3(float.Parse(pos.Split('_')[0]),float.Parse(pos.Split('_')[1]),43.11243f);
					op.world = xn.InnerText.Split(',')[2];
					info.operaRecords.Add(op);
					break;
				case "tool":
                    ToolRecord tool = new ToolRecord();
					tool.tool = xn.InnerText.Split('_')[0];
					tool.val = xn.InnerText.Split('_')[1];
					info.toolRecords.Add(tool);
					break;
				default:
					break;
			}
		}
		GetComponent<SkinMeshSystem>().ShowView();		
	}

	/// <summary>
	/// Parses in the same way as the string overload, from a document that is already loaded.
	/// </summary>
	public void LoadRecord(XmlDocument xmlDoc)
	{
		isAI = true;
				
		info.operaRecords = new System.Collections.Generic.List<OperaRecord>();
		info.toolRecords = new System.Collections.Generic.List<ToolRecord>();
		XmlNodeList list = xmlDoc.SelectSingleNode("root").ChildNodes;
		
		foreach (XmlElement xn in list) 
		{
		    switch(xn.Name)
			{
				case "deadinfo":
					info.deadType = int.Parse(xn.InnerText);
					break;
				case "rundistant":
					info.runDistant = int.Parse(xn.InnerText);
					UserRunData.SavePlayerRunDistant(info.id, info.runDistant);
					break;
				case "rundis":
					info.rundis = float.Parse(xn.InnerText);
					break;
				case "suit":
					info.suit.Add(xn.InnerText);
					break;
				case "opera":
					OperaRecord op = new OperaRecord();
					op.time = float.Parse(xn.InnerText.Split(',')[0]);
					string pos = xn.InnerText.Split(',')[1];
					op.position = new Vector3(float.Parse(pos.Split('_')[0]),float.Parse(pos.Split('_')[1]),43.11243f);
					op.world = xn.InnerText.Split(',')[2];
					info.operaRecords.Add(op);
					break;
				case "tool":
                    ToolRecord tool = new ToolRecord();
					tool.tool = xn.InnerText.Split('_')[0];
					tool.val = xn.InnerText.Split('_')[1];
					info.toolRecords.Add(tool);
					break;
				default:
					break;
			}
		}
		
		GetComponent<SkinMeshSystem>().ShowView();
	}

	/// <summary>
	/// Reads "Record/" plus the id for the endless level or the loaded level. Ids beginning with
	/// "bodhi" pass an extra true flag to XmlIO.LoadXML. When no document is returned, info is left
	/// unchanged.
	/// </summary>
	public void LoadRecord()
	{
		isAI = true;
		
		bool isEndless = GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless();
		
		XmlDocument doc;
		
		if(info.id.Length >= 5 && info.id.Substring(0,5) == "bodhi")
			doc = XmlIO.LoadXML("Record/" + info.id, isEndless ? GlobelMember.LoadedEL : GlobelMember.LoadedLevel, true);
		else
			doc = XmlIO.LoadXML("Record/" + info.id, isEndless ? GlobelMember.LoadedEL : GlobelMember.LoadedLevel);
		
		if(doc == null)
            return;
				
		info.operaRecords = new System.Collections.Generic.List<OperaRecord>();
		info.toolRecords = new System.Collections.Generic.List<ToolRecord>();
		XmlNodeList list = doc.SelectSingleNode("root").ChildNodes;
		
		foreach (XmlElement xn in list) 
		{
		    switch(xn.Name)
			{
				case "deadinfo":
					info.deadType = int.Parse(xn.InnerText);
					break;
				case "rundistant":
					info.runDistant = int.Parse(xn.InnerText);
					UserRunData.SavePlayerRunDistant(info.id, info.runDistant);					
					break;
				case "rundis":
					info.rundis = float.Parse(xn.InnerText);
					break;
				case "suit":
					info.suit.Add(xn.InnerText);
					break;
				case "opera":
					OperaRecord op = new OperaRecord();
					op.time = float.Parse(xn.InnerText.Split(',')[0]);
					string pos = xn.InnerText.Split(',')[1];
					op.position = new Vector3(float.Parse(pos.Split('_')[0]),float.Parse(pos.Split('_')[1]),43.11243f);
					op.world = xn.InnerText.Split(',')[2];
					info.operaRecords.Add(op);
					break;
				case "tool":
                    ToolRecord tool = new ToolRecord();
					tool.tool = xn.InnerText.Split('_')[0];
					tool.val = xn.InnerText.Split('_')[1];
					info.toolRecords.Add(tool);
					break;
				default:
					break;
			}
		}
				
		GetComponent<SkinMeshSystem>().ShowView();		
	}
	
	/// <summary>
	/// The index is raised first and then read minus one, so with two tool records the calls return
	/// element 0, then element 1, and then a record whose val is "-1".
	/// </summary>
	public ToolRecord GetNextToolRecords()
	{
        info.toolRecordsIndex++;
		if(info.toolRecordsIndex > info.toolRecords.Count)
            return new ToolRecord() {val = (-1).ToString()};

		return info.toolRecords[info.toolRecordsIndex - 1];	
	}
	
	//当AI在该场结束后关闭AI
	private void InActiveAI()
	{				
		if(isAI)
		{
			//计算他下一次出现的索引值 即找到下一张图的图号
			while(info.operaRecordsIndex < info.operaRecords.Count && info.operaRecords[info.operaRecordsIndex].world == GlobelMember.LoadedLevel.Substring(0,1))
				info.operaRecordsIndex++;

			// Lowers the count of runners in the scene before asking listeners to check whether
			// one runner remains.
			GlobelMember.playerCountInScene--;
			NotificationCenter.DefaultCenter.PostNotification (this,"CheckJustOneGuyInScene");
			//要么是玩家通关了  要么是他马上要到下一张图了
			if(info.operaRecordsIndex >= info.operaRecords.Count)
			{
				SetPlayerToDeath();
				Destroy(gameObject);
			}
			
			UserTempData.SetOperateIndex(info.id, info.operaRecordsIndex);
	
			// When the AI leaves while riding, the prop at the root has its usedTime set to 0.
			if(control.theRunState == bodhiRunState.ostrich || control.theRunState == bodhiRunState.rabbit 
				|| control.theRunState == bodhiRunState.motorcycle ||control.theRunState == bodhiRunState.skateboard
				|| control.theRunState == bodhiRunState.skateboardEnter)
			{
				transform.root.GetComponent<PropsAction>().usedTime = 0;
			}			
			
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Adds the id to the dead list kept by UserTempData and shows the death notice.
	/// </summary>
	private void SetPlayerToDeath()
	{
		//记录该号已阵亡
		UserTempData.AddDeadPlayer(info.id);
		DisplayFriendDeathInfo();
	}

	private void DisplayFriendDeathInfo()
	{
		GameObject deathFriendInfo = null;
		// Reuses an existing notice object, since Unity names an instantiated prefab with a
		// "(Clone)" suffix, and otherwise instantiates one from Resources.
		deathFriendInfo = GameObject.Find("Prefab_DeathFriendInfo(Clone)");
		if(deathFriendInfo == null)
		{
			deathFriendInfo = Instantiate(Resources.Load("2dUI/Prefab/Prefab_DeathFriendInfo")) as GameObject;
		}
		deathFriendInfo.GetComponent<DeathFriendInfomation>().ReadyToDisplayFriendDeathInfo(info);
	}
}
