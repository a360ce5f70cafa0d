/*
 * One game's friend records, built by SaveFriendRecord: its game_id and each user with their
 * content.
 */
using System.Collections.Generic;

public class myModelGameRecord
{
	public string game_id;
	public List<myModelRecordUser> users;
}
