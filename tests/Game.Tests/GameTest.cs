using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts from an empty world, fresh PlayerPrefs and the game's static fields as a new
	/// process has them. A test does the engine's and the scene's part only.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		static readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		GameServer server;

		protected GameTest()
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
			// Until a test starts the web stand-in, the game's hosts point at a closed port of this machine.
			Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", string.Join(",", Array.ConvertAll(GameServer.Hosts, h => h + "=127.0.0.1:9")));
			Host.Echo = false;
			Host.Reset();
			if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
			ResetStatics();
		}

		public virtual void Dispose()
		{
			Host.Reset();
			if (server != null) server.Stop();
		}

		/// <summary>The game quits and starts again: PlayerPrefs are kept, the world and the statics are new.</summary>
		protected static void RestartGame()
		{
			Host.Restart();
			ResetStatics();
		}

		static Dictionary<FieldInfo, object> initial;

		/// <summary>The game's static fields back at the values that their initialisers gave them (collections copied, the game's own objects made anew).</summary>
		static void ResetStatics()
		{
			if (initial == null)
			{
				initial = new Dictionary<FieldInfo, object>();
				foreach (Type t in typeof(GlobalManager).Assembly.GetTypes())
				{
					if (t.Name.Contains("<") || t.IsGenericTypeDefinition) continue;
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
				}
			}
			foreach (KeyValuePair<FieldInfo, object> p in initial) p.Key.SetValue(null, Copy(p.Value));
		}

		static object Copy(object value)
		{
			if (value is Array) return ((Array)value).Clone();
			if (value != null && value.GetType().Assembly == typeof(GlobalManager).Assembly && !(value is UnityEngine.Object)
				&& value.GetType().IsClass && value.GetType().GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(value.GetType());
			if (value is IList || value is IDictionary)
			{
				object copy = Activator.CreateInstance(value.GetType());
				if (value is IList) foreach (object item in (IList)value) ((IList)copy).Add(item);
				else foreach (DictionaryEntry e in (IDictionary)value) ((IDictionary)copy)[e.Key] = e.Value;
				return copy;
			}
			return value;
		}

		/// <summary>The web stand-in on a free port, with every host the game names pointed at it.</summary>
		protected GameServer StartServer()
		{
			server = new GameServer();
			server.Start(0);
			Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", server.WwwHosts);
			return server;
		}

		/// <summary>A scene object with its script, inactive until Wake, so that the test binds its fields first as the scene would.</summary>
		protected static T Make<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		protected static T Wake<T>(T script) where T : Component
		{
			script.gameObject.SetActive(true);
			return script;
		}

		/// <summary>A live copy of a view or piece from Assets/Resources.</summary>
		protected static GameObject Spawn(string path)
		{
			return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
		}

		/// <summary>A scene object under parent, or at the root when parent is null.</summary>
		protected static GameObject Kid(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>A button of the scene: a child whose UIButtonMessage sends handler to target.</summary>
		protected static GameObject Button(GameObject parent, string name, GameObject target, string handler)
		{
			UIButtonMessage b = Kid(parent, name).AddComponent<UIButtonMessage>();
			b.target = target;
			b.functionName = handler;
			return b.gameObject;
		}

		/// <summary>What NGUI's camera does on a tap: OnClick on the button's object.</summary>
		protected static void Click(GameObject button)
		{
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		protected static GameObject Child(GameObject root, string path)
		{
			Transform t = root.transform.Find(path);
			Assert.True(t != null, "no child " + path + " under " + root.name);
			return t.gameObject;
		}

		protected static bool Logged(string text)
		{
			lock (Host.Log) return Host.Log.Exists(l => l.Contains(text));
		}
	}
}
