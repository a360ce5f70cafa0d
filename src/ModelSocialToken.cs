/// <summary>
/// Token data handed to the social SDK: access token, user id, expiry and login type.
/// </summary>
public class ModelSocialToken
{
	public string access_token;
	public string uid;
	public string expires_in;
	public string loginType;
}
