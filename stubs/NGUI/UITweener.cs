// Stands in for NGUI's UITweener: the base of the tweens (TweenPosition, TweenScale). A tween moves its
// factor from 0 to 1 (forward) or back (reverse) over `duration` seconds after `delay`, applies the eased
// factor to its object each Update, and when it ends switches itself off, calls onFinished and sends
// callWhenFinished to eventReceiver. Like NGUI's, it ignores Time.timeScale by default, so the pause
// panel still slides in while the game is frozen.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	/// <summary>Called when a Once tween ends; not copied by Instantiate, as Unity does not keep delegates.</summary>
	[NonSerializedCopy]
	public OnFinished onFinished;

	float mFactor = 0f;
	float mDirection = 1f;
	bool mTimed = false;
	float mStartTime = 0f;
	float mLastTime = 0f;

	float Now()
	{
		return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
	}

	/// <summary>Starts counting time from now, the delay first.</summary>
	void StartTiming()
	{
		mTimed = true;
		mLastTime = Now();
		mStartTime = mLastTime + delay;
	}

	void Update()
	{
		if (!mTimed) StartTiming();
		float now = Now();
		float from = Mathf.Max(mLastTime, mStartTime);
		mLastTime = now;
		if (now < mStartTime) return;
		float delta = now - from;

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}
		else if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			finished = true;
		}

		Sample(mFactor, finished);

		if (finished)
		{
			// Off first, so a callback that begins this tween again leaves it running.
			enabled = false;
			OnFinished handler = onFinished;
			if (handler != null) handler(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Applies the value at factor (0: from, 1: to), eased by method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: f = f * f; break;
			case Method.EaseOut: f = 1f - (1f - f) * (1f - f); break;
			case Method.EaseInOut: f = f * f * (3f - 2f * f); break;
		}
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Plays on from where the tween stands, towards `to` (forward) or `from`.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
		StartTiming();
	}

	/// <summary>Goes back to the start of the way it plays: 0 forward, 1 in reverse.</summary>
	public void Reset()
	{
		mFactor = mDirection > 0f ? 0f : 1f;
		Sample(mFactor, false);
	}

	/// <summary>Plays the other way from where it stands.</summary>
	public void Toggle()
	{
		Play(mDirection < 0f);
	}

	/// <summary>
	/// The tween of type T on go (added if it has none), set to play forward from the start over
	/// duration. The callers' onFinished handlers stay attached.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		comp.StartTiming();
		return comp;
	}
}
