// Stand-in for the Unity engine (UnityEngine) written for this project: the immediate-mode GUI
// keeps nothing and draws nothing (GUI, GUIStyle, GUIStyleState).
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
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
