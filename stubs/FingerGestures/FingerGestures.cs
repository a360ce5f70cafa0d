// Stands in for the FingerGestures plugin: static finger events raised from the engine's Input touches.
// Attaching a handler creates, if there is none, one object kept across level loads that reads
// Input.touches every frame, per finger: a move of dragThreshold pixels from where the finger went down
// begins a drag, later moves report the drag, lifting the finger ends it; a finger lifted at least
// minSwipeDistance from where it went down is also a swipe, its direction the dominant axis of the move
// and its velocity the distance over the time the finger was down (pixels per second).
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection
	{
		LEFT,
		RIGHT,
		UP,
		DOWN,
	}

	public delegate void FingerDragBeginHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerSwipeHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	static FingerDragBeginHandler dragBegin;
	static FingerDragMoveHandler dragMove;
	static FingerDragEndHandler dragEnd;
	static FingerSwipeHandler swipe;
	static FingerGestures instance;

	public static event FingerDragBeginHandler OnFingerDragBegin
	{
		add { EnsureInstance(); dragBegin += value; }
		remove { dragBegin -= value; }
	}

	public static event FingerDragMoveHandler OnFingerDragMove
	{
		add { EnsureInstance(); dragMove += value; }
		remove { dragMove -= value; }
	}

	public static event FingerDragEndHandler OnFingerDragEnd
	{
		add { EnsureInstance(); dragEnd += value; }
		remove { dragEnd -= value; }
	}

	public static event FingerSwipeHandler OnFingerSwipe
	{
		add { EnsureInstance(); swipe += value; }
		remove { swipe -= value; }
	}

	public float dragThreshold = 5f;
	public float minSwipeDistance = 50f;

	class Finger
	{
		public Vector2 start;
		public Vector2 last;
		public float startTime;
		public bool dragging;
	}

	Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	static void EnsureInstance()
	{
		if (instance != null) return;
		GameObject go = new GameObject("FingerGestures");
		instance = go.AddComponent<FingerGestures>();
		DontDestroyOnLoad(go);
	}

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			int id = touch.fingerId;
			Vector2 pos = touch.position;
			Finger f;
			if (touch.phase == TouchPhase.Began || !fingers.TryGetValue(id, out f))
			{
				f = new Finger();
				f.start = pos;
				f.last = pos;
				f.startTime = Time.realtimeSinceStartup;
				fingers[id] = f;
			}

			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				if (f.dragging)
				{
					if (pos != f.last) Raise(dragMove, d => d(id, pos, pos - f.last));
				}
				else if (Vector2.Distance(pos, f.start) >= dragThreshold)
				{
					f.dragging = true;
					Raise(dragBegin, d => d(id, pos, f.start));
				}
				f.last = pos;
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				fingers.Remove(id);
				if (f.dragging) Raise(dragEnd, d => d(id, pos));
				Vector2 move = pos - f.start;
				float distance = Vector2.Distance(pos, f.start);
				if (touch.phase == TouchPhase.Ended && distance >= minSwipeDistance)
				{
					SwipeDirection direction;
					if (Mathf.Abs(move.x) >= Mathf.Abs(move.y)) direction = move.x < 0f ? SwipeDirection.LEFT : SwipeDirection.RIGHT;
					else direction = move.y > 0f ? SwipeDirection.UP : SwipeDirection.DOWN;
					float elapsed = Mathf.Max(Time.realtimeSinceStartup - f.startTime, Time.fixedDeltaTime);
					Vector2 start = f.start;
					Raise(swipe, d => d(id, start, direction, distance / elapsed));
				}
			}
		}
	}

	/// <summary>Calls each handler, skipping those whose script has been destroyed.</summary>
	static void Raise<T>(T handlers, Action<T> call) where T : Delegate
	{
		if (handlers == null) return;
		foreach (Delegate d in handlers.GetInvocationList())
		{
			UnityEngine.Object owner = d.Target as UnityEngine.Object;
			if (d.Target is UnityEngine.Object && owner == null) continue;
			call((T)d);
		}
	}
}
