// The start program: does the Unity player's part on the engine stand-in (stubs/UnityEngine).
// It loads scene 0 ("Logo"), runs frames and reads typed commands, one a line, from stdin:
//   wait S | tap NAME | press X Y | drag X Y | release X Y | screen | online | offline
//   back | pause | resume | quit          ('#' lines are comments)
// Option: --debug-screen turns GameDefine._IsDebugScreen on (debug panel and overlay).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		GameDefine._IsDebugScreen = Array.IndexOf(args, "--debug-screen") >= 0;	// the developers' debug switch
		EngineHost.Echo = true;
		// The achievements set up on the Play Games service for this game (the Achieve table's ids).
		AndroidDevice.DefineAchievements("ACH_01", "ACH_02", "ACH_03", "ACH_04", "ACH_05", "ACH_06", "ACH_07", "ACH_08", "ACH_09", "ACH_10", "ACH_11");
		EngineHost.LoadFirstScene(GameDefine._StrSceneName[0]);
		EngineHost.RunSeconds(1f);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Run(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("? " + e.Message); }
			if (line == "quit") break;
		}
		EngineHost.ApplicationQuit();
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string line)
	{
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string arg = line.Substring(a[0].Length).Trim();
		switch (a[0])
		{
			case "wait": EngineHost.RunSeconds(F(a[1])); break;
			case "tap": Console.WriteLine(NGUIHost.Tap(arg)); EngineHost.Frame(); break;
			case "press": Touch(TouchPhase.Began, a); break;
			case "drag": Touch(TouchPhase.Moved, a); break;
			case "release": Touch(TouchPhase.Ended, a); break;
			case "screen": Console.Write(EngineHost.Describe()); break;
			case "online": AndroidDevice.SetOnline(true); EngineHost.Frame(); break;
			case "offline": AndroidDevice.SetOnline(false); EngineHost.Frame(); break;
			case "back": EngineHost.PressKey(KeyCode.Escape); EngineHost.Frame(); break;
			case "pause": EngineHost.ApplicationPause(true); AndroidDevice.Pause(); break;
			case "resume": AndroidDevice.Resume(); EngineHost.ApplicationPause(false); EngineHost.Frame(); break;
			case "quit": break;
			default: Console.WriteLine("? unknown command (wait S, tap NAME, press/drag/release X Y, screen, online, offline, back, pause, resume, quit)"); break;
		}
	}

	static void Touch(TouchPhase phase, string[] a)
	{
		EngineHost.Touch(phase, new Vector2(F(a[1]), F(a[2])));
		EngineHost.Frame();
	}
}
