/*
 * Lazily builds one GlobalManager holding a persistent GameObject and every controller. It
 * rebuilds all of it once that GameObject has been destroyed, which Unity's == null reports for
 * destroyed objects, so the controllers then reload their state from PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// 全局管理：第一次使用时创建全局对象和所有控制器
/// 每个场景的第一个脚本对 globalGameObject 调用 DontDestroyOnLoad，让它跨场景存在
/// </summary>
public class GlobalManager
{
	private static GlobalManager _instance;

	/// <summary>
	/// 全局对象，挂着需要协程的组件（WWWServer）
	/// </summary>
	public GameObject globalGameObject;

	public GlobalEventController globalEventController;
	public PlayerInfoController playerInfoController;
	public LanguageController languageController;
	public CareerController careerController;
	public ShopController shopController;
	public DialogController dialogController;
	public WWWServer wwwServer;

	/// <summary>
	/// 全局对象被销毁了（没有保留到新场景）就重新创建
	/// </summary>
	public static GlobalManager instance
	{
		get
		{
			if (_instance == null || _instance.globalGameObject == null)
			{
				// _instance is set before init because the controller constructors call instance.
				// globalGameObject is created first so that, inside those calls, the check above
				// sees a live object and does not start a second build.
				_instance = new GlobalManager();
				_instance.init();
			}
			return _instance;
		}
	}

	private GlobalManager()
	{
	}

	/// <summary>
	/// 控制器在创建时会用到 GlobalManager.instance，所以在 instance 赋值之后再创建
	/// 顺序：事件 -> 玩家信息 -> 语言（读playerInfo的语言） -> 关卡 -> 商店（读语言和playerInfo）
	/// </summary>
	private void init()
	{
		globalGameObject = new GameObject("GlobalGameObject");
		wwwServer = globalGameObject.AddComponent<WWWServer>();

		globalEventController = new GlobalEventController();
		playerInfoController = new PlayerInfoController();
		languageController = new LanguageController();
		careerController = new CareerController();
		dialogController = new DialogController();

		shopController = new ShopController();
		//商店列表在开始时读取，之后所有地方都能取到
		shopController.GetShopModeAllList();
	}
}
