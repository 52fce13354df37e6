using System;
using System.IO;
using UnityEngine;
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

// Starts the game as play/ does (scene 0, "Logo"), on the engine stand-in, with its PlayerPrefs in
// a temporary folder and no web server unless a test starts one; runs to the title menu.
public abstract class GameRunner : IDisposable
{
	protected readonly string _Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	readonly string _SavedURL = WebServerCallManager._URL;

	protected GameRunner() : this(true) {}

	protected GameRunner(bool toMenu)
	{
		Directory.CreateDirectory(_Dir);
		EngineHost.PlayerPrefsPath = Path.Combine(_Dir, "PlayerPrefs.json");
		EngineHost.Reset();
		AndroidDevice.Reset();
		Facebook.FB.Reset();
		WebServerCallManager._URL = "http://127.0.0.1:9/";
		if (toMenu) StartToMenu();
	}

	// Loads scene 0 and runs frames until the title menu is open.
	protected static void StartToMenu()
	{
		EngineHost.LoadFirstScene(GameDefine._StrSceneName[0]);
		RunUntil(() => AppInstance.Instance != null && AppInstance.Instance._GUI_Manager != null
			&& Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu) != null, 60, "the menu did not open");
	}

	public virtual void Dispose()
	{
		WebServerCallManager._URL = _SavedURL;
		AndroidDevice.Reset();
		try { Directory.Delete(_Dir, true); } catch (IOException) {}
	}

	protected static GUI_Manager Panels { get { return AppInstance.Instance._GUI_Manager; } }

	protected static void Run(float seconds) { EngineHost.RunSeconds(seconds); }

	// Taps a button as play/'s "tap" command does, and runs a frame.
	protected static string Tap(string nameOrPath)
	{
		string result = NGUIHost.Tap(nameOrPath);
		EngineHost.Frame();
		return result;
	}

	// Runs frames until the condition holds, failing after that many seconds of game time.
	protected static void RunUntil(Func<bool> condition, float seconds, string failure)
	{
		for (int frame = 0; !condition(); ++frame)
		{
			Assert.True(frame < seconds * 30, failure);
			EngineHost.Frame();
		}
	}

	protected static bool Logged(string text) { return EngineHost.Log.Exists(line => line.Contains(text)); }
}
