using UnityEngine;

/// <summary>
/// 关卡数据模块
/// </summary>
public class CareerMode
{
	/// <summary>
	/// 关卡名，世界字母加关卡序号，比如 y1
	/// </summary>
	public string name;

	/// <summary>
	/// 1沙漠(y) 2复活节岛(e) 3巴黎(p)
	/// </summary>
	public int type;

	/// <summary>
	/// 小于-1 未解锁；-1 已解锁还没有星；0 过关没有星；1~3 最好的星数
	/// </summary>
	public int starlevel = -2;

	/// <summary>
	/// 关卡里可以收集的金币总数，星数按收集的比例算
	/// </summary>
	public int sum;

	public CareerMode()
	{
	}
}
