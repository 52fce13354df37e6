// Stand-in for the Unity engine (UnityEngine) written for this project: Application (platform is
// Android, scene loads at the end of the frame, OpenURL and Quit are logged), Screen, QualitySettings.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8, Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }

		/// <summary>Loads the scene at the end of the current frame (see EngineHost).</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static float GetStreamProgressForLevel(int levelIndex) { return 1f; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
	}
}
