// Stand-in for the Unity engine (UnityEngine) written for this project: Debug, whose lines go to
// EngineHost.Log (and to the console when EngineHost.Echo is set).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Write(ToText(message)); }
		public static void LogWarning(object message) { EngineHost.Write("[warning] " + ToText(message)); }
		public static void LogError(object message) { EngineHost.Write("[error] " + ToText(message)); }
		public static void LogException(Exception exception)
		{
			EngineHost.Exceptions.Add(exception);
			EngineHost.Write("[exception] " + exception);
		}
		public static void Break() { EngineHost.Write("[debug] Debug.Break"); }
		static string ToText(object o) { return o == null ? "Null" : o.ToString(); }
	}
}
