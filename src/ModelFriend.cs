/// <summary>
/// Plain record of one social friend: id, display name, gender and avatar URL.
/// </summary>
public class ModelFriend
{
	public string uid;
	public string name;
	public string gender;
	public string imageUrl;
}
