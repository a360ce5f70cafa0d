/*
 * Persists the current user's id, name and gender in `PlayerPrefs` under keys prefixed with
 * "LocalUserInfo_". The instance properties and the static getters read the same keys, so any
 * instance sees values written through another.
 */
using UnityEngine;

public class LocalUserInfo {
	public LocalUserInfo ()
	{
	}
	
	public string  id{
		set{
			PlayerPrefs.SetString ("LocalUserInfo_id", value);
		}
		get{
			return  PlayerPrefs.GetString ("LocalUserInfo_id");
		}
	}
	
	public string name{
		set{
			PlayerPrefs.SetString ("LocalUserInfo_name", value);
		}
		get{
			return  PlayerPrefs.GetString ("LocalUserInfo_name");
		}
	}
	
	public string gender {
		set {
			PlayerPrefs.SetString ("LocalUserInfo_gender", value);
		}
		get {
			return PlayerPrefs.GetString ("LocalUserInfo_gender");
		}
	}
	
	/// <summary>
	/// Reads the key formed by the prefix plus `id`; for example, "name" gives the same result as
	/// `getName`.
	/// </summary>
	public static string getLocalData(string id){
		return PlayerPrefs.GetString("LocalUserInfo_"+ id);
	}
	
	
	public static string getID(){
		return PlayerPrefs.GetString("LocalUserInfo_id");
	}
	public static string getName(){
		return PlayerPrefs.GetString("LocalUserInfo_name");
	}
	
	public static void clearInfo(){
		PlayerPrefs.SetString ("LocalUserInfo_id", null);
		PlayerPrefs.SetString ("LocalUserInfo_name", null);
		PlayerPrefs.SetString ("LocalUserInfo_gender", null);
	}
	
}
