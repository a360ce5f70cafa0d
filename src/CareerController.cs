/*
 * Builds the ordered level list from a text resource, then overlays the saved star levels, so the
 * list must be read before the saved info. After loading, SetCareerStarLevelByName is the only
 * method here that changes stars: it raises a level's stars, unlocks the next level of the same
 * world, saves the whole table as JSON and raises PlayerInfoChangeEvent. Lookups scan the list in
 * file order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 闯关模式：关卡列表、解锁和星数
/// 关卡列表在 Resources/Career/CareerList.txt，每行 "关卡名,世界类型,金币总数"，同一世界的关卡按顺序排列
/// 每个世界的第一关默认解锁；星数保存在PlayerPrefs的GlobalConfig.CAREER_INFO_KEY中（关卡名:starlevel）
/// </summary>
public class CareerController
{
	/// <summary>
	/// Holds CareerMode objects in file order, and a level's position within its world decides
	/// which level comes next.
	/// </summary>
	private ArrayList careerList;

	public CareerController()
	{
		loadCareerList();
		loadCareerInfo();
	}

	private void loadCareerList()
	{
		careerList = new ArrayList();
		TextAsset textAsset = Resources.Load("Career/CareerList") as TextAsset;
		// With no resource the list stays empty, so every lookup finds nothing and
		// GetCareerSumByName returns 0.
		if (textAsset == null)
		{
			Debug.LogError("career list not found: Career/CareerList");
			return;
		}
		string[] lines = textAsset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			string[] values = line.Split(',');
			// Lines with fewer than three comma fields are skipped and extra fields are ignored,
			// while a non-numeric type or sum makes Convert.ToInt32 throw.
			if (values.Length < 3)
			{
				continue;
			}
			// The world check below counts only entries already added. For y1 and y2 in world 1,
			// y1 sees 0 and gets -1 (unlocked), and y2 sees 1 and gets -2 (locked).
			CareerMode careerMode = new CareerMode();
			careerMode.name = values[0].Trim();
			careerMode.type = Convert.ToInt32(values[1].Trim());
			careerMode.sum = Convert.ToInt32(values[2].Trim());
			//每个世界的第一关解锁，其他的锁住
			careerMode.starlevel = GetCareerModeByType(careerMode.type).Count == 0 ? -1 : -2;
			careerList.Add(careerMode);
		}
	}

	/// <summary>
	/// 读取本地保存的星数
	/// </summary>
	private void loadCareerInfo()
	{
		if (!PlayerPrefs.HasKey(GlobalConfig.CAREER_INFO_KEY))
		{
			return;
		}
		Dictionary<string, int> info = null;
		try
		{
			info = JsonMapper.ToObject<Dictionary<string, int>>(PlayerPrefs.GetString(GlobalConfig.CAREER_INFO_KEY));
		}
		catch (Exception e)
		{
			Debug.LogWarning("careerInfo can not be read: " + e.Message);
		}
		// Bad JSON is logged and leaves every level at its file default, and saved names that are
		// no longer in the list are ignored.
		if (info == null)
		{
			return;
		}
		for (int i = 0; i < careerList.Count; i++)
		{
			CareerMode careerMode = careerList[i] as CareerMode;
			if (info.ContainsKey(careerMode.name))
			{
				careerMode.starlevel = info[careerMode.name];
			}
		}
	}

	private void saveCareerInfo()
	{
		Dictionary<string, int> info = new Dictionary<string, int>();
		for (int i = 0; i < careerList.Count; i++)
		{
			CareerMode careerMode = careerList[i] as CareerMode;
			// Every level is written, locked ones too, so the saved value replaces the file
			// default on the next load.
			info[careerMode.name] = careerMode.starlevel;
		}
		PlayerPrefs.SetString(GlobalConfig.CAREER_INFO_KEY, JsonMapper.ToJson(info));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 一个世界的关卡，按顺序
	/// </summary>
	/// <param name="type">1沙漠 2复活节岛 3巴黎</param>
	/// <returns></returns>
	public ArrayList GetCareerModeByType(int type)
	{
		ArrayList list = new ArrayList();
		for (int i = 0; i < careerList.Count; i++)
		{
			CareerMode careerMode = careerList[i] as CareerMode;
			if (careerMode.type == type)
			{
				list.Add(careerMode);
			}
		}
		return list;
	}

	/// <summary>
	/// 没有返回NULL
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public CareerMode GetCareerModeByName(string name)
	{
		for (int i = 0; i < careerList.Count; i++)
		{
			CareerMode careerMode = careerList[i] as CareerMode;
			if (careerMode.name == name)
			{
				return careerMode;
			}
		}
		return null;
	}

	/// <summary>
	/// 关卡里金币的总数，不是闯关关卡返回0
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public int GetCareerSumByName(string name)
	{
		CareerMode careerMode = GetCareerModeByName(name);
		if (careerMode == null)
		{
			return 0;
		}
		return careerMode.sum;
	}

	/// <summary>
	/// 同一世界的下一关，已经是最后一关返回空字符串
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public string GetNextCareerNameByName(string name)
	{
		CareerMode next = getNextCareerMode(name);
		if (next == null)
		{
			return string.Empty;
		}
		return next.name;
	}

	private CareerMode getNextCareerMode(string name)
	{
		CareerMode careerMode = GetCareerModeByName(name);
		if (careerMode == null)
		{
			return null;
		}
		ArrayList list = GetCareerModeByType(careerMode.type);
		// IndexOf matches the same object within the world's ordered list. For [y1,y2,y3] and y3,
		// index 2 + 1 is not below 3, so the result is null.
		int index = list.IndexOf(careerMode);
		if (index + 1 < list.Count)
		{
			return list[index + 1] as CareerMode;
		}
		return null;
	}

	/// <summary>
	/// 过关：保存最好的星数，解锁同一世界的下一关
	/// </summary>
	/// <param name="name"></param>
	/// <param name="starLevel">0~3</param>
	public void SetCareerStarLevelByName(string name, int starLevel)
	{
		CareerMode careerMode = GetCareerModeByName(name);
		if (careerMode == null)
		{
			return;
		}
		// Only a better result is kept: from 2 stars a later pass with 1 leaves 2, and from -1 a
		// pass with 0 gives 0.
		if (starLevel > careerMode.starlevel)
		{
			careerMode.starlevel = starLevel;
		}
		CareerMode next = getNextCareerMode(name);
		// Only a locked next level is opened, and one already at -1 or with stars keeps its value.
		if (next != null && next.starlevel < -1)
		{
			next.starlevel = -1;
		}
		// Saving and the event happen on every call with a known name, even when nothing changed.
		saveCareerInfo();
		//关卡界面跟着刷新
		GlobalManager.instance.globalEventController.SendPlayerInfoChangeEvent();
	}
}
