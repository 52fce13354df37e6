// Stand-in for the Unity engine (UnityEngine) written for this project: Time, advanced by a fixed
// frame step (EngineHost.FrameStep) scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static double _time, _realtime;   // summed in double so that n frames give n * step

		public static float time { get { return (float)_time; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)_realtime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void BeginFrame()
		{
			float step = EngineHost.FrameStep;
			frameCount++;
			unscaledDeltaTime = step;
			_realtime += (double)step;
			deltaTime = step * timeScale;
			_time += (double)step * timeScale;
		}
		internal static void Reset()
		{
			_time = _realtime = 0;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
