using UnityEngine;
using System;

/// <summary>
/// 本地玩家信息，整个对象以Json保存在PlayerPrefs的GlobalConfig.PLAYER_INFO_KEY中
/// </summary>
public class PlayerInfo
{
	public int coin = 0;
	public int diamond = 0;

	public float musicVol = 1f;
	public float soundVol = 1f;

	/// <summary>
	/// GlobalConfig.ENGLISH / SCN / TCN
	/// </summary>
	public string languageName = GlobalConfig.ENGLISH;

	/// <summary>
	/// 正在戴的头部和正在穿的身体，是商店的id
	/// </summary>
	public int shopHeadId = 21;
	public int shopBodyId = 31;

	/// <summary>
	/// 连续登录的天数，1表示第一天，DailyLoginView 用它来取当天的奖励
	/// </summary>
	public int loginTime = 1;

	/// <summary>
	/// 上次领取登录奖励的服务器时间，从未领取过是DateTime.MinValue
	/// </summary>
	public DateTime lastLoginTime = DateTime.MinValue;

	/// <summary>
	/// true 表示还没有完成新手教学
	/// </summary>
	public bool isStudy = true;

	// 商店里每个商品的等级或者是否拥有（ShopController 按 GlobalConfig.SHOP_ + id 反射读写）
	// 0表示没有；升级道具的值就是等级
	public int shop_1 = 0;	//磁铁
	public int shop_2 = 0;	//冲刺
	public int shop_3 = 0;	//复活便宜
	public int shop_4 = 0;	//金币加成
	public int shop_5 = 0;	//复活，每局游戏开始重置为0
	public int shop_6 = 0;	//金币包（钻石买）
	public int shop_7 = 0;	//金币包（钻石买）
	public int shop_11 = 0;	//钻石包（人民币买）
	public int shop_12 = 0;	//钻石包（金币买）
	public int shop_21 = 1;	//普通头，默认拥有
	public int shop_22 = 0;
	public int shop_23 = 0;
	public int shop_31 = 1;	//普通身体，默认拥有
	public int shop_32 = 0;
	public int shop_33 = 0;

	public PlayerInfo()
	{
	}
}
