/*
 * Parses a server result JSON into the static `myresult`: a list of game entries, each holding
 * user ids with recording content. It then answers whether any friend has a recording for a map
 * and turns a map's recordings into players added to `GlobelMember.playerList`. `LoadFriend` must
 * run before `getRecord`, which, unlike `isExitRecord`, does not check for null. `clear` drops the
 * parsed data.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RecordFriend {
	public static myModelResult myresult;
		
	public RecordFriend ()
	{
	}
	
	public static  void clear(){
		myresult = null;
	}
	
	public static void LoadFriend(string json){
		getFriendRecordbyMapID (json);
	}
	
	//检测 当前好友中 是否有好友 记录 录音的 | 用来判断 播放 三个 ai 录音的 是否有人 录了
	public static bool isExitRecord(string mapID){
		// True as soon as any user in any entry with this game id has content other than the
		// literal "False". The loops still run to the end, so duplicate entries are all checked. A
		// null result or an empty record list gives false.
		bool isExit = false;
		
		if(myresult ==null ){
			return false;
		}
		if(myresult.records != null &&  myresult.records.Count >0){
			foreach(myModelGameRecord mrecord in myresult.records){
				if(mrecord.game_id ==mapID){
					foreach(myModelRecordUser player in mrecord.users){
						if(player.content !="False"){
							isExit =true;
						}
					}
				}
			}
		}
		return isExit;
	}
	
	/// <summary>
	/// No break, so the last entry with a matching `game_id` wins, and null means no match. It
	/// throws if `LoadFriend` has not run.
	/// </summary>
	public static myModelGameRecord getRecord(string map_id){
		myModelGameRecord res =null;
		foreach(myModelGameRecord record in myresult.records){
			if(record.game_id ==map_id){
				res  =record;
			}
		}
		return res;
		
	}
		
	//解析 数据 获得 好友的 录音信息
	public static void LoadFriendRecord(myModelGameRecord record){
		// Only users whose content is not "False" become players. Gender maps to 1 for "m" or
		// "male" and to 0 otherwise, the name falls back to an AI name when null, and each added
		// player's operate index starts at 0. A user id with no known friend gives null `m` and
		// throws.
		for(int i=0;i<record.users.Count;i++){
			if(record.users[i].content !="False"){
			
				String myid=record.users[i].id;
				UserInfo user = new UserInfo();
				ModelFriend  m =  ModelSocialFriend.getFriendByID(myid);
				int gender =0;
				if(m.gender =="m" ||m.gender =="male"){
					gender =1;
				}else{
					gender=0;
				}
				Debug.Log("-gender--"+gender);
				user.id=myid;
				user.sex = gender;
				user.name = m.name !=null ?m.name :GlobelData.getAIName();
				
				user.headImage  = m.imageUrl;
				
				GlobelMember.playerList.Add(user);
				
				UserTempData.SetOperateIndex(user.id,0);
			}
			
		}
									
	}
	
	//从 数据文件 读取 地图 中的好友 录音信息
	
	static void getFriendRecordbyMapID(string strResult){
		// Expects `result`, `message` and an `output` array whose items hold `game_id` and a
		// `record` array of `user_id`/`content`. `myresult` is replaced before the loop, so a
		// parse error leaves it partly filled.
		JsonData jd =  JsonMapper.ToObject(strResult);
		
		JsonData op = null;
		JsonData record =null;
	
		myresult = new myModelResult();
		myresult.result =jd["result"].ToString();
		myresult.message =jd["message"].ToString();
		myresult.records = new List<myModelGameRecord>(); 
		for(int i=0;i<jd["output"].Count;i++){
			op =jd["output"][i];
			myModelGameRecord mr = new myModelGameRecord();
			mr.game_id =op["game_id"].ToString();
			mr.users = new List<myModelRecordUser>();
			for(int j=0;j<op["record"].Count;j++){
				record = op["record"][j];
				myModelRecordUser mru = new myModelRecordUser();
				mru.id = record["user_id"].ToString();
				mru.content =record["content"].ToString();
				mr.users.Add(mru);
				
			}
			myresult.records.Add(mr);
		}
		
		
	}
}
