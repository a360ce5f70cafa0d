// Stand-in for the engine's coroutine scheduler and Invoke: yield null, WaitForSeconds, WaitForFixedUpdate,
// WWW, AsyncOperation, Coroutine and nested IEnumerators.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool finished;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	static class Coroutines
	{
		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waiting;
			public float resumeAt;
			public Coroutine handle = new Coroutine();
		}

		static readonly List<Routine> routines = new List<Routine>();

		internal static void Clear() { routines.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Routine r = new Routine { owner = owner, name = name };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.ToArray())
				if (r.owner == (object)owner && (name == null || r.name == name)) Finish(r);
		}

		static void Finish(Routine r)
		{
			routines.Remove(r);
			r.handle.finished = true;
		}

		static bool Ready(Routine r, bool fixedPhase)
		{
			object w = r.waiting;
			if (w is WaitForFixedUpdate) return fixedPhase;
			if (fixedPhase) return false;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= r.resumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).finished;
			return true;
		}

		internal static void Resume(bool fixedPhase)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				// Only a destroyed owner ends a routine here; Unity also stops coroutines when the
				// owner's GameObject is deactivated.
				if (r.owner.destroyed) { Finish(r); continue; }
				if (Ready(r, fixedPhase)) Advance(r);
			}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(r); return; }
				if (!routines.Contains(r)) return;
				if (!more) { r.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { r.stack.Push((IEnumerator)current); continue; }
				r.waiting = current;
				if (current is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
			Finish(r);
		}
	}

	static class Invokes
	{
		class Call
		{
			public MonoBehaviour owner;
			public string name;
			public float at;
			public float repeat;
		}

		static readonly List<Call> calls = new List<Call>();

		internal static void Clear() { calls.Clear(); }

		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			calls.Add(new Call { owner = owner, name = name, at = Time.time + time, repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string name)
		{
			calls.RemoveAll(c => c.owner == (object)owner && (name == null || c.name == name));
		}

		internal static void Run()
		{
			foreach (Call c in calls.ToArray())
			{
				if (!calls.Contains(c) || c.at > Time.time) continue;
				if (c.owner.destroyed) { calls.Remove(c); continue; }
				if (c.repeat >= 0f) c.at += Mathf.Max(c.repeat, 0.0001f); else calls.Remove(c);
				MethodInfo m = World.Method(c.owner.GetType(), c.name);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.name + " couldn't be called."); continue; }
				try { m.Invoke(c.owner, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
	}
}
