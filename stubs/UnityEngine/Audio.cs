// Stand-in for UnityEngine's sound: AudioSource, AudioClip and AudioListener. Nothing is heard; a source counts as
// playing from Play until Stop, or until its clip's length has gone by when it does not loop.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		[NonSerializedCopy] bool playing;
		[NonSerializedCopy] float startTime;

		/// <summary>Seconds into the clip.</summary>
		public float time
		{
			get
			{
				if (!isPlaying) return 0f;
				float t = Time.time - startTime;
				return loop && clip != null && clip.length > 0f ? t % clip.length : t;
			}
			set { startTime = Time.time - value; }
		}

		public bool isPlaying
		{
			get
			{
				if (!playing) return false;
				if (loop) return true;
				return clip != null && Time.time - startTime < clip.length;
			}
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
		}

		public void Stop() { playing = false; }

		/// <summary>Plays the clip once beside the source's own clip, which it leaves as it is.</summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		void Awake()
		{
			if (playOnAwake && clip != null) Play();
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
