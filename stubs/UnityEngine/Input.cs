// Stand-in for UnityEngine.Input: touches, keys and mouse clicks come from a queue that the host fills;
// with nothing queued there is no input.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal class Frame
		{
			public readonly List<Touch> touches = new List<Touch>();
			public readonly List<KeyCode> keys = new List<KeyCode>();
			public readonly List<int> mouseButtons = new List<int>();
			public readonly List<string> guiClicks = new List<string>();
		}

		internal static readonly List<Frame> queue = new List<Frame>();
		static Frame current = new Frame();

		internal static Frame Queued(int index)
		{
			while (queue.Count <= index) queue.Add(new Frame());
			return queue[index];
		}

		internal static void NextFrame()
		{
			if (queue.Count > 0) { current = queue[0]; queue.RemoveAt(0); }
			else current = new Frame();
		}

		internal static void Clear() { queue.Clear(); current = new Frame(); }

		internal static bool TakeGuiClick(string text) { return current.guiClicks.Remove(text); }

		public static int touchCount { get { return current.touches.Count; } }
		public static Touch[] touches { get { return current.touches.ToArray(); } }
		public static Touch GetTouch(int index) { return current.touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return current.keys.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)System.Enum.Parse(typeof(KeyCode), name, true)); }
		/// <summary>
		/// True only in a frame the key was queued for, like GetKeyDown; Unity keeps it true while
		/// the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return current.keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return current.mouseButtons.Contains(button); }
		/// <summary>
		/// Always 0 here; Unity reads the named axis.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
	}
}
