// Stand-in for UnityEngine.Time: one fixed step per frame (1/30 s), scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = Step;
		public static float time { get; private set; }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
			// Unity measures wall-clock time; this stub counts fixed 1/30 s steps.
			realtimeSinceStartup += Step;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			fixedDeltaTime = Step;
			time = 0f;
			realtimeSinceStartup = 0f;
		}
	}
}
