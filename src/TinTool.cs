/*
 * Reads a dictionary value as a string, with an empty string for a missing key.
 */
using System.Collections.Generic;

public class TinTool
{
	//取得json中的键值，没有则返回空
	public static string getJsonKey(Dictionary<string, object> dic, string key)
	{
		if (dic.ContainsKey(key))
		{
			return dic[key].ToString();
		}
		return string.Empty;
	}
}
