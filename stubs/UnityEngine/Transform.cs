// Stand-in for the Unity engine (UnityEngine) written for this project: Transform, the scene tree
// with local position/rotation/scale and the world values computed through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

	public class Transform : Component, IEnumerable
	{
		internal Vector3 _lp = Vector3.zero, _ls = Vector3.one;
		internal Quaternion _lr = Quaternion.identity;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		internal List<Transform> Children() { return new List<Transform>(_children); }

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }

		public Vector3 position
		{
			get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Ignores rotation, unlike Unity, which derives lossyScale from the world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = _lp + _lr * Vector3.Scale(_ls, p);
			return _parent == null ? q : _parent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = _parent == null ? p : _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(_lr) * (q - _lp), _ls);
		}
		static Vector3 Div(Vector3 a, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
		}

		// ---- hierarchy ----
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent: cycle"); return; }
			GameObject go = gameObject;
			bool wasActive = go.activeInHierarchy;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			if (_parent != null) _parent._children.Remove(this);
			_parent = p;
			if (p != null) p._children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				_ls = Div(ws, ps);
			}
			// A template (prefab) child moved into the scene, or a scene object moved under a template.
			if (p != null && p.gameObject._inScene != go._inScene) Engine.SetInScene(go, p.gameObject._inScene);
			bool nowActive = go.activeInHierarchy;
			if (wasActive != nowActive) Engine.OnHierarchyActiveChanged(go, nowActive);
		}

		/// <summary>Child by name, or path "A/B" (inactive children included).</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (Transform c in t._children)
					if (!c._destroyed && c.gameObject.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		/// <summary>
		/// Walks a snapshot; Unity reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }
		/// <summary>Unity 4 form: rotates around the world axis through the object's own position, angle in degrees.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
	}
}
