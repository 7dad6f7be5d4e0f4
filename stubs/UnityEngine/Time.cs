// Stand-in for UnityEngine.Time: a simulated clock that each frame moves on by a fixed step of 1/30 s.
namespace UnityEngine {
	public static class Time {
		public const float Step = 1f / 30f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get { return Step; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance() {
			frameCount++;
			realtimeSinceStartup += Step;
			unscaledTime += Step;
			deltaTime = Step * timeScale;
			time += deltaTime;
		}
		internal static void Reset() {
			time = deltaTime = unscaledTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
