// Stand-in for the Unity engine (UnityEngine) written for this project: enums and attributes the
// game's scripts name.
using System;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[Flags]
	public enum HideFlags { HideAndDontSave = 61 }

	public enum KeyCode { Escape = 27, A = 97, Menu = 319 }

	public enum FontStyle { Bold = 1 }
	public enum TextAnchor { LowerLeft = 6 }
	public enum SkinQuality { Bone4 = 4 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
