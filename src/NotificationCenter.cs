/*
 * Keeps a list of registered components for each message name and delivers a message by Unity's
 * SendMessage to each registered GameObject. A registration lasts until its component is
 * destroyed, and the lists are pruned only when that message is posted.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 消息中心：脚本按消息名登记，发消息时用SendMessage通知每个登记的对象
/// 接收的是对象上同名的无参方法（协程也可以），没有这个方法的对象什么也不做
/// 已经销毁的对象不再通知，并从登记里去掉
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
			{
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}
	}

	/// <summary>
	/// 登记，同一个对象同一个消息只登记一次
	/// </summary>
	/// <param name="observer"></param>
	/// <param name="name"></param>
	public void AddObserver(Component observer, string name)
	{
		if (observer == null || string.IsNullOrEmpty(name))
		{
			return;
		}
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Contains(observer))
		{
			list.Add(observer);
		}
	}

	/// <summary>
	/// 通知所有登记了这个消息的对象
	/// </summary>
	/// <param name="sender">发消息的脚本</param>
	/// <param name="name"></param>
	public void PostNotification(Component sender, string name)
	{
		List<Component> list;
		if (string.IsNullOrEmpty(name) || !observers.TryGetValue(name, out list))
		{
			return;
		}
		// 去掉已经销毁的对象
		list.RemoveAll(delegate(Component observer) { return observer == null; });

		// 接收者可能在收到消息时登记或者发出别的消息，所以先复制一份
		// SendMessage 发给整个GameObject，同一个GameObject上登记了多个脚本也只发一次
		List<Component> receivers = new List<Component>(list);
		// SendMessage reaches every component on the GameObject that has the method, registered or
		// not, so two registered scripts on one object get the message once each, not twice.
		List<GameObject> sent = new List<GameObject>();
		for (int i = 0; i < receivers.Count; i++)
		{
			Component observer = receivers[i];
			if (observer == null || sent.Contains(observer.gameObject))
			{
				continue;
			}
			sent.Add(observer.gameObject);
			// DontRequireReceiver keeps objects without the method from logging an error.
			observer.SendMessage(name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
