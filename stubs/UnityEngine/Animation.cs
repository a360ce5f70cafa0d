// Stand-in for UnityEngine's animation types: Animation, AnimationState, AnimationClip, AnimationCurve and Keyframe.
// Nothing is animated: an Animation keeps its states by clip name and runs their clocks.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	/// <summary>One clip's state on an Animation, made on first use of its name. No clip data ships, so a state
	/// lasts one second unless told otherwise.</summary>
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>The states in the order their names were first used; a copy starts with none, as
		/// states are not saved with the object.</summary>
		[NonSerializedCopy] List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				AnimationState state = new AnimationState();
				state.name = name;
				states.Add(state);
				return state;
			}
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) return s.enabled;
			return false;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>Stops the other states and plays this one; a state already playing is not rewound.</summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			foreach (AnimationState s in states)
				if (s != target) StopState(s);
			target.enabled = true;
			return true;
		}

		/// <summary>No blending: the switch is at once.</summary>
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in states) StopState(s);
		}

		static void StopState(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		/// <summary>Runs the clocks of the playing states; a state that neither loops nor clamps stops at its end.</summary>
		void Update()
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && (s.time >= s.length || s.time < 0f)) StopState(s);
			}
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve()
		{
			keys = new Keyframe[0];
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys ?? new Keyframe[0];
		}

		/// <summary>Straight lines between the keys, held flat before the first and after the last.</summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					float span = b.time - a.time;
					return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
