using System.Collections.Generic;
using JsonFx.Json;

public class ReadFileTool
{
	//把json文本转成对应的类，字段名与json的键相同
	public static T JsonToClass<T>(string json)
	{
		return JsonReader.Deserialize<T>(json);
	}

	//取得json中的键值，没有则返回空字符串
	public static object getKey(Dictionary<string, object> dic, string key)
	{
		// A missing key or a null value gives an empty string, so callers can always call ToString.
		if (dic != null && dic.ContainsKey(key) && dic[key] != null)
		{
			return dic[key];
		}
		return string.Empty;
	}
}
