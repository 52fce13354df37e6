// Stand-in for the Unity engine (UnityEngine) written for this project: the base Object with
// Unity's null semantics (a destroyed object compares equal to null), Destroy, Instantiate,
// DontDestroyOnLoad and FindObjectOfType.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId = 1;
		internal int _instanceId = _nextId++;
		internal bool _destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return _instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
		public override int GetHashCode() { return _instanceId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Only the flag on this GameObject is set. Unity applies DontDestroyOnLoad to root
			// objects and warns when it is given a non-root one.
			if (go != null) go._dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.SceneObjectsOfType(type)) return o;
			return null;
		}
		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o._instanceId = _nextId++;
			o._destroyed = false;
			o.OnShallowCloned();
			return o;
		}

		/// <summary>Called by Cloner on a memberwise copy of a non-GameObject object.</summary>
		internal virtual void OnShallowCloned() { }
	}
}
