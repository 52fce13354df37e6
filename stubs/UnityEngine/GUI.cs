// Stand-in for the Unity engine (UnityEngine) written for this project: the immediate-mode GUI
// draws nothing; the labels of the last OnGUI pass are kept for the printed screen (GUI, GUIStyle,
// GUIStyleState).
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; } = new Color(0f, 0f, 0f, 1f);
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public static class GUI
	{
		internal static readonly System.Collections.Generic.List<string> Labels = new System.Collections.Generic.List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { Labels.Add("OnGUI label \"" + text + "\" at (" + position.x + ", " + position.y + ")"); }
	}
}
