// Stand-in for the Unity engine (UnityEngine) written for this project: EngineHost, the part of
// the Unity player that the start program (play/) and the tests drive: frames, scenes, input,
// the log and a text description of the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameStep = 1f / 30f;
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PlayerPrefsPath = "PlayerPrefs.json";
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool Echo;
		public static bool QuitRequested;

		internal static void Write(string line)
		{
			lock (Log) Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Destroys everything, clears scenes, time, input, resources; reloads PlayerPrefs.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Resources.ClearCache();
			PlayerPrefs.Reload();
			lock (Log) Log.Clear();
			Exceptions.Clear();
			AudioSource.Played.Clear();
			QuitRequested = false;
		}

		/// <summary>Application.LoadLevel(name), applied at once.</summary>
		public static void LoadFirstScene(string name)
		{
			Engine.RequestLevel(name);
			Engine.ApplySceneLoad();
		}

		public static void Frame() { Engine.Frame(); }

		public static void RunSeconds(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for (int i = 0; i < frames && !QuitRequested; i++) Engine.Frame();
		}

		public static void Touch(TouchPhase phase, Vector2 screenPos) { Input.Feed(phase, screenPos); }
		public static void PressKey(KeyCode key) { Input.FeedKey(key); }

		/// <summary>Runs action on the frame loop after delaySeconds of frame time (not scaled).</summary>
		public static void Invoke(float delaySeconds, Action action) { Engine.HostInvoke(delaySeconds, action); }

		/// <summary>OnApplicationPause(paused) to every running script, as the OS does.</summary>
		public static void ApplicationPause(bool paused) { Engine.BroadcastToAll("OnApplicationPause", paused); }
		/// <summary>OnApplicationQuit() to every running script.</summary>
		public static void ApplicationQuit() { Engine.BroadcastToAll("OnApplicationQuit", null); }

		/// <summary>The "screen" as text: each active root object and its active subtree.</summary>
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.transform.parent == null && go.activeInHierarchy && (IsUi(go) || Shows(go))) DescribeTree(sb, go, 0, IsUi(go));
			foreach (string label in GUI.Labels) sb.Append(label).Append('\n');
			return sb.ToString();
		}

		static bool IsUi(GameObject go)
		{
			if (go.name.StartsWith("UI Root")) return true;
			foreach (Component c in go._components) if (c.GetType().Name == "UIRoot") return true;
			return false;
		}

		// Objects a person could see in the 3D world: models, colliders, cameras, animated roots.
		static bool IsWorldObject(GameObject go)
		{
			foreach (Component c in go._components)
				if (c is Renderer || c is Collider || c is Animation || c is Camera) return true;
			return false;
		}

		// Outside the UI, only objects with a world position or a description in their subtree are shown
		// (no managers, pools or bone chains); a child at its parent's position with nothing more is left out.
		static bool Shows(GameObject go)
		{
			if (IsWorldObject(go)) return true;
			foreach (Component c in go._components) if (!c._destroyed && !string.IsNullOrEmpty(c.Describe())) return true;
			foreach (Transform t in go.transform.Children()) if (t.gameObject.activeSelf && !t._destroyed && Shows(t.gameObject)) return true;
			return false;
		}

		static bool ShowsChild(GameObject child, GameObject parent)
		{
			if (!Shows(child)) return false;
			if (child.transform.childCount > 0 || !IsWorldObject(parent) || child.transform.position != parent.transform.position) return true;
			foreach (Component c in child._components) if (!c._destroyed && !string.IsNullOrEmpty(c.Describe())) return true;
			return false;
		}

		static void DescribeTree(StringBuilder sb, GameObject go, int depth, bool ui)
		{
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			if (!ui && IsWorldObject(go))
			{
				Vector3 p = go.transform.position;
				sb.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
			}
			foreach (Component c in go._components.ToArray())
			{
				if (c._destroyed) continue;
				string d = null;
				try { d = c.Describe(); } catch (Exception e) { d = "Describe failed: " + e.Message; }
				if (!string.IsNullOrEmpty(d)) sb.Append(" [").Append(d).Append(']');
			}
			sb.Append('\n');
			foreach (Transform t in go.transform.Children())
				if (t.gameObject.activeSelf && !t._destroyed && (ui || ShowsChild(t.gameObject, go))) DescribeTree(sb, t.gameObject, depth + 1, ui);
		}
	}
}
