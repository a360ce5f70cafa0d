/*
 * Holds the game's shared events, with a Send method for each that raises it when anyone is
 * subscribed. Handlers run synchronously in subscription order on the caller's thread, so a
 * handler that throws stops the ones after it, and the exception reaches the sender.
 */
using UnityEngine;

/// <summary>
/// 全局事件：语言、音量、玩家信息、社交玩家信息、内购结果
/// </summary>
public class GlobalEventController
{
	public delegate void LanguageChanged();
	public delegate void VolumeChanged(float musicVol, float soundVol);
	public delegate void PlayerInfoChanged();
	public delegate void xPlayerInfoChanged();
	public delegate void BuyIosShop(string iap_id);

	/// <summary>
	/// 语言切换之后
	/// </summary>
	public event LanguageChanged LanguageChangeEvent;

	/// <summary>
	/// 背景音乐和音效音量变化
	/// </summary>
	public event VolumeChanged VolumeChangedEvent;

	/// <summary>
	/// 本地玩家信息（金币、钻石、商品、关卡）变化之后
	/// </summary>
	public event PlayerInfoChanged PlayerInfoChangeEvent;

	/// <summary>
	/// 社交登录的玩家信息变化之后
	/// </summary>
	public event xPlayerInfoChanged xPlayerInfoChangeEvent;

	/// <summary>
	/// 内购成功，参数是iap_id
	/// </summary>
	public event BuyIosShop BuyIosShopSucceedEvent;

	/// <summary>
	/// 内购失败，参数是iap_id
	/// </summary>
	public event BuyIosShop BuyIosShopLoseEvent;

	public GlobalEventController()
	{
	}

	public void SendLanguageChangeEvent()
	{
		// Raising an event with no subscribers would throw NullReferenceException, so each Send
		// method checks first, and the other five follow the same pattern.
		if (LanguageChangeEvent != null)
		{
			LanguageChangeEvent();
		}
	}

	public void SendVolumeChangedEvent(float musicVol, float soundVol)
	{
		if (VolumeChangedEvent != null)
		{
			VolumeChangedEvent(musicVol, soundVol);
		}
	}

	public void SendPlayerInfoChangeEvent()
	{
		if (PlayerInfoChangeEvent != null)
		{
			PlayerInfoChangeEvent();
		}
	}

	public void SendxPlayerInfoChangeEvent()
	{
		if (xPlayerInfoChangeEvent != null)
		{
			xPlayerInfoChangeEvent();
		}
	}

	/// <summary>
	/// The same iap_id is passed to every handler, and success and failure go to separate events.
	/// </summary>
	public void SendBuyIosShopSucceedEvent(string iap_id)
	{
		if (BuyIosShopSucceedEvent != null)
		{
			BuyIosShopSucceedEvent(iap_id);
		}
	}

	public void SendBuyIosShopLoseEvent(string iap_id)
	{
		if (BuyIosShopLoseEvent != null)
		{
			BuyIosShopLoseEvent(iap_id);
		}
	}
}
