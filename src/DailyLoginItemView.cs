using UnityEngine;

/// <summary>
/// One day's row of the daily login reward: the reward icon, the day and the amount are sprites
/// named by DailyLoginView, and the tick shows on the days already claimed.
/// </summary>
public class DailyLoginItemView : MonoBehaviour
{
	//奖励图标 coin1..coin4 / diamond
	public UISprite contentSprite;

	//第几天 <语言>Time1..Time6
	public UISprite timeSprite;

	//数量 count1..count4 / countDiamond
	public UISprite countSprite;

	//已领取的勾
	public GameObject tickObj;

	void Start()
	{

	}

	void Update()
	{

	}

	/// <summary>
	/// 刷新界面
	/// </summary>
	/// <param name="content"></param>
	/// <param name="time"></param>
	/// <param name="count"></param>
	/// <param name="tick"></param>
	public void refreshView(string content, string time, string count, bool tick)
	{
		contentSprite.spriteName = content;
		timeSprite.spriteName = time;
		countSprite.spriteName = count;
		NGUITools.SetActive(tickObj, tick);
	}
}
