// The host API of the engine stand-in, the only part that Unity lacks: the example and the tests use it
// to reset the world, run frames, queue input and hear about level loads and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Raised at the end of the frame in which a level was loaded, with its name: scenes are not written, so the listener creates what the scene would hold.</summary>
		public static event Action<string> LevelLoaded;
		/// <summary>Raised when the world is reset, so that a host can clear what the game kept in static fields.</summary>
		public static event Action WorldReset;
		/// <summary>Every line the game logged since the last reset.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Whether log lines are also written to standard output.</summary>
		public static bool Echo = true;

		internal static void Write(string kind, object message)
		{
			string line = (kind == "Log" ? "" : kind + ": ") + (message == null ? "Null" : message.ToString());
			lock (Log) Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		internal static void RaiseLevelLoaded(string level) { if (LevelLoaded != null) LevelLoaded(level); }

		/// <summary>An empty world with fresh PlayerPrefs, as on a newly installed game.</summary>
		public static void Reset()
		{
			Clear();
			if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
			PlayerPrefs.Forget();
		}

		/// <summary>The game quits (PlayerPrefs are written) and starts again in an empty world.</summary>
		public static void Restart()
		{
			PlayerPrefs.Save();
			Clear();
			PlayerPrefs.Forget();
		}

		static void Clear()
		{
			foreach (GameObject go in World.Live())
				if (!go.destroyed && go.transform.parent == null) World.DestroyNow(go);
			World.Clear();
			Input.Clear();
			Time.Reset();
			Resources.Clear();
			Application.loadedLevelName = null;
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			lock (Log) Log.Clear();
			if (WorldReset != null) WorldReset();
		}

		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) World.Step(); }

		public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / Time.Step)); }

		/// <summary>Runs frames until the condition holds (true) or the frames run out (false).</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				World.Step();
			}
			return condition();
		}

		/// <summary>A tap at a screen position: the touch begins in the next frame and ends in the one after.</summary>
		public static void Tap(Vector2 position)
		{
			int at = Input.queue.Count;
			Input.Queued(at).touches.Add(new Touch { position = position, phase = TouchPhase.Began, tapCount = 1 });
			Input.Queued(at + 1).touches.Add(new Touch { position = position, phase = TouchPhase.Ended, tapCount = 1 });
		}

		/// <summary>A one-finger swipe over the given number of frames.</summary>
		public static void Swipe(Vector2 from, Vector2 to, int frames)
		{
			int at = Input.queue.Count;
			Vector2 step = (to - from) / Mathf.Max(frames, 1);
			Input.Queued(at).touches.Add(new Touch { position = from, phase = TouchPhase.Began });
			for (int i = 1; i <= frames; i++)
				Input.Queued(at + i).touches.Add(new Touch { position = from + step * i, deltaPosition = step, deltaTime = Time.Step, phase = i == frames ? TouchPhase.Ended : TouchPhase.Moved });
		}

		/// <summary>A key pressed in the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.Queued(0).keys.Add(key); }

		/// <summary>A mouse button pressed in the next frame.</summary>
		public static void Click(int button) { Input.Queued(0).mouseButtons.Add(button); }

		/// <summary>A click on the GUI.Button with that text in the next frame.</summary>
		public static void ClickGui(string text) { Input.Queued(0).guiClicks.Add(text); }

		/// <summary>GUI.Button's answer: true once for a click that the host queued on that text.</summary>
		public static bool ConsumeGuiClick(string text) { return text != null && Input.TakeGuiClick(text); }
	}
}
