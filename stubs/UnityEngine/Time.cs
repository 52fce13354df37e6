// Stand-in for the Unity engine (UnityEngine) written for this project: Time, advanced by a fixed
// frame step (EngineHost.FrameStep) scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void BeginFrame()
		{
			float step = EngineHost.FrameStep;
			frameCount++;
			unscaledDeltaTime = step;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		internal static void Reset()
		{
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
