using UnityEngine;

//通关方式
public  enum gameOverType
{
	//无尽模式
	endless = 0,
	//生涯模式的通关方式
	win = 1,
	//死亡
	lose = 2,
	hide=3
}
//这个道具爆罐子里面爆什么道具
public enum TypeEquipment
{
	//加强镁铁
	CoinMagnet = 0,
	//保命道具
	SaveMe = 1,
	//加分
	ScoreMultipliter = 2
}
/// <summary>
/// None is 0 though listed last, so a default SocialType reads None.
/// </summary>
public enum SocialType
{
	Weibo = 1,
	Facebook = 2,
	None = 0
}

public enum MyGameStat
{
	nomorl=0,//NOT BUYNG NOW
	/// <summary>
	/// buyEvent takes the implicit value 1.
	/// </summary>
	buyEvent//BUYG  KEY MODEL
}
public enum NetworkState
{
	offNet, onNet
}
//小犊子的各种状态
public enum bodhiRunState
{
	//未定义
	nun=0,
	//胜利
	victory =1,
	//跑步
	run =2,
	//跳起
	jumpUp=3,
	//两段跳
	jumpTwoUp=4,
	//下降
	jumpDown=5,
	//射击跳跃
	shootJumpDown =6,
	//落地
	stop=7,
	//滑下轨道
	wave=8,
	//死亡
	die =9,
	//发射子弹
	shoot=10,
	//使用机关枪
	machine=11,
	//使用鸵鸟
	ostrich=12,
	//使用兔子
	rabbit = 13,
	//使用熊
	bear = 14,
	//使用摩托
	motorcycle=15,
	//踩滑板
	skateboard=16,
	//滑板准备
	skateboardEnter = 17,
	//进入
	hole = 18,
	//从地洞出来
	comeHole = 19,
	//遇见从那个面里重生 ，但是没有延迟
	relive = 20
}
//登录的枚举类
public enum LoginState
{
	/// <summary>
	/// Here weibo is 0, so a default LoginState reads weibo, unlike SocialType where 0 is None.
	/// </summary>
	weibo = 0,
	facebook = 1,
	logout=2
}
//空气诡雷
public enum MummyState
{
	STOP = 0,
	RUN = 1,
	JUMP = 2,
	JUMPDOWN = 3,
	STRIKE = 4,
	DEAD = 5
}
public enum bankItem
{
	coin =0,
	diamond = 1
}
public enum ModelSocialUserType
{
	none =0,
	weibo = 1,
	facebook =2
}

//说明
public enum ManualState
{

	//教程
	LEARN=0,
	//静止
	PAUSE=1,
	//不让操作
	NOTCONTROL=2,
	//时间
	CANJUMPTIME=3
}
public enum xloginType
{
	//普通登录
	normal=0,
	//新浪微博登录
	sina=1,
	//facebook登录
	facebook=2
}
/*游戏状态*/
public enum GamePlayState
{
	//开始
	PLAY,
	//暂停
	PAUSE,
	//游戏结束
	GAMEOVER,
	//复活
	RELIVE,
}

public enum GameState{
	begin = 0,
	pause = 1,
	win = 2,
	lost = 3,
};
