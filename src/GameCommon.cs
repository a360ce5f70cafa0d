using UnityEngine;

//游戏类型
public enum GameType
{
	//生涯
	career=0,
	//无尽
	endless=1,
}
//游戏界面-菜单界面
internal enum GameMenuPoint
{
	//菜单
	start =0,
	//关卡
	lv = 1,
	//商店
	shop=2,
	//衣柜
	clothroom = 3,
}
