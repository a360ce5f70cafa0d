/*
 * Test component that looks up per-map friend records in a fixed embedded JSON reply. Start
 * fetches the "el1" record array twice and checks that it is a non-empty array, but does nothing
 * with it. The analyzeAndSaveFriendData_by* methods walk the same reply shape top-down: result
 * flag, then the per-map "output" entries, then each map's "record" list.
 */
using UnityEngine;
using LitJson;

public class TestJumsceneTwo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Each call parses the whole embedded string again, so this check and the lookup below are
		// two separate parses.
		if (getFriendRecordbyMapID("el1").IsArray)
		{
		}
		var records = getFriendRecordbyMapID("el1");
		if (records.IsArray)
		{
			if (records.Count > 0)
			{
				// Loops a fixed three times, matching the three friends per map in the embedded
				// data, whatever records.Count is.
				for (int i = 0; i < 3; i++)
				{
				}
				
			}
		}
		else
		{
		}
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	//根据地图id返回记录
	private JsonData getFriendRecordbyMapID(string mapID)
	{
		string friendInfo = getFriendRecord();
	
		// Starts as an untyped JsonData, so when no map id matches, the caller gets an object
		// whose IsArray is false rather than null.
		JsonData record = new JsonData();
		if (friendInfo.Length == 0)
		{
			record = null;
		}
		
		JsonData jf = JsonMapper.ToObject(friendInfo);
		if (jf["result"].ToString() == "true")
		{
			// Linear scan where the first entry whose game_id equals mapID wins. Example: "el1"
			// matches output[0] and returns its three-entry record array.
			for (int i = 0; i < jf["output"].Count; i++)
			{
				if (jf["output"][i]["game_id"].ToString() == mapID)
				{
					record = jf["output"][i]["record"];
					break;
				}
			}
		}
		else
		{
			// A result other than the string "true" gives null, which callers must check before
			// reading IsArray.
			record = null;
		}
		
		return record;
	}

	
	
	/// <summary>
	/// Only a reply whose result is "true" is passed on; its "output" array goes to
	/// analyzeAndSaveFriendData_byMap, one call to _byFriend per map entry.
	/// </summary>
	public void analyzeAndSaveFriendData_byResult(string jsonInfo)
	{	
		JsonData downdata = JsonMapper.ToObject(jsonInfo);
		
		if (downdata["result"].ToString() == "true")
		{
			analyzeAndSaveFriendData_byMap(downdata["output"]);
		}
		else
		{
		}
	}
	
	public void analyzeAndSaveFriendData_byMap(JsonData lvOne)
	{
		for (int i = 0; i < lvOne.Count; i++)
		{
			analyzeAndSaveFriendData_byFriend(lvOne[i]["game_id"].ToString(), lvOne[i]["record"]);
		}
	}
	
	public void analyzeAndSaveFriendData_byFriend(string mapID, JsonData lvOne)
	{
		for (int i = 0; i < lvOne.Count; i++)
		{
		}
		
	}
	
	private string getFriendRecord()
	{
		
		return "{\"result\":\"true\",\"message\":\"\",\"output\":[{\"game_id\":\"el1\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el2\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el3\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el4\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]},{\"game_id\":\"el5\",\"record\":[{\"user_id\":3439320902,\"content\":false},{\"user_id\":3225049242,\"content\":false},{\"user_id\":3481036317,\"content\":false}]}]}";
		
	}
	
}
