/// <summary>
/// One friend's entry in a game record: user id and content text.
/// </summary>
public class myModelRecordUser
{
	public string id;
	public string content;
}
