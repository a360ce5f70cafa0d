// Stand-in for the phone side of com.unity3d.player.UnityPlayer: the current activity, and
// UnitySendMessage, with which the phone calls the game back on a named object in the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace Android
{
	public static class UnityPlayer
	{
		static readonly Activity activity = new Activity();

		public static Activity currentActivity { get { return activity; } }

		/// <summary>Delivers method(message) to the scene object of that name in the next frame, as the phone does.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Messenger.Queue(objectName, methodName, message);
		}
	}

	/// <summary>The game object that hands the phone's queued callbacks on in its Update.</summary>
	class Messenger : MonoBehaviour
	{
		static readonly List<string[]> pending = new List<string[]>();
		static Messenger instance;

		internal static void Queue(string objectName, string methodName, string message)
		{
			pending.Add(new[] { objectName, methodName, message });
			if (instance == null)
			{
				GameObject go = new GameObject("AndroidMessenger");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Messenger>();
			}
		}

		void Update()
		{
			string[][] now = pending.ToArray();
			pending.Clear();
			foreach (string[] m in now)
			{
				GameObject target = GameObject.Find(m[0]);
				if (target == null) Debug.LogWarning("UnitySendMessage: no object " + m[0]);
				else target.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
