/*
 * Loads one language's text table into a dictionary keyed by id and serves lookups with positional
 * arguments. The starting language comes from the saved player info, so this must be built after
 * PlayerInfoController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 多语言文字：每种语言一个文件 Resources/Language/&lt;e|s|t&gt;.txt，每行 "id=文字"
/// 文字里的 {0} {1} ... 由 GetLanguageByID 的参数依次替换，"\n" 表示换行
/// </summary>
public class LanguageController
{
	private string languageName;

	private Dictionary<int, string> languageDic = new Dictionary<int, string>();

	public LanguageController()
	{
		languageName = checkName(GlobalManager.instance.playerInfoController.GetPlayerInfo().languageName);
		loadLanguage(languageName);
	}

	/// <summary>
	/// 当前语言 GlobalConfig.ENGLISH / SCN / TCN；切换时保存到playerInfo，重新读取文字并发出LanguageChangeEvent
	/// </summary>
	public string Name
	{
		get
		{
			return languageName;
		}
		set
		{
			// Because of the order of this setter, listeners receive PlayerInfoChangeEvent from
			// SetLanguageName before they receive LanguageChangeEvent.
			languageName = checkName(value);
			loadLanguage(languageName);
			//商店的描述和价格也跟着语言变化
			GlobalManager.instance.shopController.shopLanguageChange();
			GlobalManager.instance.playerInfoController.SetLanguageName(languageName);
			GlobalManager.instance.globalEventController.SendLanguageChangeEvent();
		}
	}

	/// <summary>
	/// 不认识的语言用英文
	/// </summary>
	private string checkName(string name)
	{
		if (name == GlobalConfig.SCN || name == GlobalConfig.TCN || name == GlobalConfig.ENGLISH)
		{
			return name;
		}
		return GlobalConfig.ENGLISH;
	}

	private void loadLanguage(string name)
	{
		// The table is cleared first, so a missing file leaves it empty and every lookup returns
		// an empty string.
		languageDic.Clear();
		TextAsset textAsset = Resources.Load("Language/" + name) as TextAsset;
		if (textAsset == null)
		{
			Debug.LogError("language file not found: Language/" + name);
			return;
		}
		string[] lines = textAsset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			int index = line.IndexOf('=');
			// Lines with no '=' or starting with '=' are skipped. Only the id is trimmed, the text
			// keeps its spaces, and a repeated id keeps the last line.
			if (index <= 0)
			{
				continue;
			}
			int id;
			if (!int.TryParse(line.Substring(0, index).Trim(), out id))
			{
				continue;
			}
			languageDic[id] = line.Substring(index + 1).Replace("\\n", "\n");
		}
	}

	/// <summary>
	/// 根据id取文字，没有这个id返回空字符串
	/// </summary>
	/// <param name="id"></param>
	/// <param name="args">依次替换文字里的 {0} {1} ...</param>
	/// <returns></returns>
	public string GetLanguageByID(int id, ArrayList args = null)
	{
		string text;
		if (!languageDic.TryGetValue(id, out text))
		{
			return string.Empty;
		}
		if (args != null)
		{
			// For example, "Get {0} coins" with args [50] gives "Get 50 coins". A null arg becomes
			// empty, and a placeholder with no arg stays as written.
			for (int i = 0; i < args.Count; i++)
			{
				string arg = args[i] == null ? string.Empty : args[i].ToString();
				text = text.Replace("{" + i + "}", arg);
			}
		}
		return text;
	}
}
