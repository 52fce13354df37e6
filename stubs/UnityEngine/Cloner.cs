// Stand-in for the Unity engine (UnityEngine) written for this project: Instantiate. A GameObject
// tree is copied with every component's fields; references to objects and components inside the
// copied tree are re-pointed to the copies, lists and arrays are copied, serializable classes are
// copied deeply, instances of other classes are not copied (the clone keeps its own, as Unity does),
// assets (materials, clips, textures...) stay shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo _memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(srcGo, null, map);
			root.name = srcGo.name + "(Clone)";
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			Engine.SetInScene(root, true);
			if (root.activeInHierarchy) Engine.OnHierarchyActiveChanged(root, true);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject root = BuildCopies(src, parent, map);
			Func<object, object> remap = o => o != null && map.TryGetValue(o, out object r) ? r : o;
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
			{
				if (!(kv.Key is Component sc) || sc is Transform) continue;
				Component dc = (Component)kv.Value;
				CopyFields(sc, dc, map);
				if (sc is Behaviour sb) ((Behaviour)dc)._enabled = sb._enabled;
				dc.OnCloned(sc, remap);
			}
			return root;
		}

		static GameObject BuildCopies(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go._activeSelf = src._activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go.hideFlags = src.hideFlags;
			Transform st = src.transform, t = go.transform;
			t._lp = st._lp; t._lr = st._lr; t._ls = st._ls;
			if (parent != null) { t._parent = parent; parent._children.Add(t); }
			map[src] = go;
			map[st] = t;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._gameObject = go;
				go._components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st._children) if (!ch._destroyed) BuildCopies(ch.gameObject, t, map);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					// This stub also copies private fields that lack SerializeField, and the
					// hidden backing fields of auto-properties. Unity copies only public or
					// SerializeField fields, so its clone keeps its own initializer values for the
					// others.
					if (f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src), c = CopyValue(v, map, 0);
					// Unity does not serialize an instance of a plain (non-[Serializable]) class: the clone keeps its own.
					if (c != null && ReferenceEquals(c, v) && !(c is Object) && !(c is string) && !c.GetType().IsValueType) continue;
					f.SetValue(dst, c);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object r) ? r : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal || t.IsValueType || v is Delegate) return v;
			if (depth > 8) return v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			// Other System.Collections.Generic types, such as Dictionary, are copied here through
			// their copy constructor, with their elements shared and not re-pointed. Unity does
			// not serialize them, so its clone keeps what its own initializer made.
			if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
			{
				try { return Activator.CreateInstance(t, v); } catch { return v; }
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System"))
			{
				// This stub makes one shared copy of a serializable instance that is reached
				// through several references. Unity serializes such classes inline, so its clone
				// gets a separate copy for each reference.
				if (map.TryGetValue(v, out object done)) return done;
				object copy = _memberwise.Invoke(v, null);
				map[v] = copy;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(Fields))
						if (!f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}
}
