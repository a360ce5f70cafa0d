/*
 * Parsed server reply, held in ModelSocialFriend.myresult: result and message strings plus
 * per-game records.
 */
using System.Collections.Generic;

public class myModelResult
{
	public string result;
	public string message;
	public List<myModelGameRecord> records;
}
