// Stand-in for the engine's player loop: the live objects, the lifecycle callbacks by reflection,
// destruction at the end of the frame and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class World
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;

		internal static List<GameObject> Live() { return new List<GameObject>(objects); }

		internal static void Clear()
		{
			objects.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			pendingOperation = null;
			Coroutines.Clear();
			Invokes.Clear();
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == 0) { m = mi; break; }
			}
			methodCache[key] = m;
			return m;
		}

		/// <summary>Calls a parameterless lifecycle method; an exception is logged and the frame goes on.</summary>
		internal static void Call(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(c, null);
				if (result is IEnumerator && c is MonoBehaviour) Coroutines.Start((MonoBehaviour)c, (IEnumerator)result, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void AddTree(GameObject go)
		{
			Register(go);
			if (go.activeInHierarchy) Activate(go);
		}

		static void Register(GameObject go)
		{
			if (go.inWorld) return;
			go.inWorld = true;
			objects.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Register(child.gameObject);
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Call(c, "Awake");
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!(c is Behaviour) || ((Behaviour)c).enabled) Call(c, "OnEnable");
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!c.awoken) Awaken(c);
				else if (c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled)) Call(c, "OnDisable");
				if (c is MonoBehaviour) Coroutines.Stop((MonoBehaviour)c, null);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (nowActive) Activate(go); else Deactivate(go);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.inWorld && go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				go.transform.SetParentRaw(null);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled)) Call(c, "OnDisable");
				if (c.awoken) Call(c, "OnDestroy");
				c.gameObject.components.Remove(c);
				Forget(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken) Call(c, "OnDestroy");
				Forget(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour)
			{
				Coroutines.Stop((MonoBehaviour)c, null);
				Invokes.Cancel((MonoBehaviour)c, null);
			}
		}

		static IEnumerable<Component> Components()
		{
			foreach (GameObject go in Live())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled)) yield return c;
			}
		}

		/// <summary>One frame of the player loop.</summary>
		internal static void Step()
		{
			Input.NextFrame();
			foreach (Component c in Components())
				if (!c.started && !c.destroyed) { c.started = true; Call(c, "Start"); }
			if (Time.timeScale > 0f)
			{
				// FixedUpdate runs at most once per frame here, and only while timeScale is above
				// zero. Unity runs it as many times as its fixed timestep fits into the elapsed
				// game time, which can be none or several per frame.
				foreach (Component c in Components()) if (!c.destroyed && c.started) Call(c, "FixedUpdate");
				Coroutines.Resume(true);
			}
			foreach (Component c in Components()) if (!c.destroyed && c.started) Call(c, "Update");
			Invokes.Run();
			Coroutines.Resume(false);
			foreach (Component c in Components()) if (!c.destroyed && c.started) Call(c, "LateUpdate");
			// OnGUI is called once per frame here; Unity calls it several times per frame, once
			// for each GUI event, such as layout and repaint.
			foreach (Component c in Components()) if (!c.destroyed && c.started) Call(c, "OnGUI");
			EndOfFrame();
			Time.Advance();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
			{
				if (p.Value > Time.time) continue;
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				AsyncOperation op = pendingOperation;
				pendingLevel = null;
				pendingOperation = null;
				foreach (GameObject go in Live())
					if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
				pendingDestroy.RemoveAll(p => p.Key.destroyed);
				Application.loadedLevelName = level;
				if (op != null) op.isDone = true;
				Host.RaiseLevelLoaded(level);
			}
		}
	}

	/// <summary>SendMessage: the method of that name with none or one argument, on each script of the object.</summary>
	static class Messages
	{
		internal static bool Send(GameObject go, string methodName, object value)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				Run((MonoBehaviour)c, m, value);
			}
			return received;
		}

		internal static object Invoke(MonoBehaviour c, string methodName, object value, bool returnRoutine)
		{
			MethodInfo m = Find(c.GetType(), methodName, value);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static void Run(MonoBehaviour c, MethodInfo m, object value)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator) Coroutines.Start(c, (IEnumerator)result, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
					if (ps.Length == 0 && best == null) best = m;
				}
				if (best != null) return best;
			}
			return best;
		}
	}
}
