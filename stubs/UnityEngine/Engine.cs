// Stand-in for the Unity engine (UnityEngine) written for this project: the player loop. It keeps
// the scene's objects, calls the script messages (Awake, OnEnable, Start, Update, LateUpdate,
// OnGUI, OnDisable, OnDestroy) by name through reflection, runs coroutines and the host's delayed
// calls (EngineHost.Invoke), performs deferred Destroy and scene loads at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Behaviour> _live = new List<Behaviour>();      // MonoBehaviours and Animations in the scene
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> _destroyQueue = new List<(Object, float)>();
		class InvokeEntry { public float due; public Action action; }
		static readonly List<InvokeEntry> _hostInvokes = new List<InvokeEntry>();
		static string _pendingScene;
		internal static string LoadedLevelName = "";

		// ---------------- registry ----------------
		internal static void Register(GameObject go) { _objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < _objects.Count; i++) if (!_objects[i]._destroyed) yield return _objects[i];
		}
		internal static IEnumerable<Object> SceneObjectsOfType(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go._components.ToArray())
					if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}
		internal static IEnumerable<T> Live<T>() where T : Behaviour
		{
			foreach (Behaviour b in _live.ToArray()) if (!b._destroyed && b is T t) yield return t;
		}

		internal static void Reset()
		{
			foreach (GameObject go in _objects) { go._destroyed = true; foreach (Component c in go._components) c._destroyed = true; }
			_objects.Clear(); _live.Clear(); _coroutines.Clear(); _destroyQueue.Clear(); _hostInvokes.Clear();
			_pendingScene = null; LoadedLevelName = "";
		}

		// ---------------- lifecycle ----------------
		internal static void OnComponentAdded(Component c)
		{
			if (c is MonoBehaviour || c is Animation) _live.Add((Behaviour)c);
			if (c.gameObject.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			if (!c._awoken)
			{
				c._awoken = true;
				if (c is MonoBehaviour) Messages.CallLifecycle(c, "Awake");
				if (c._destroyed || !c.gameObject.activeInHierarchy) return;
			}
			if (!(c is Behaviour b) || b._enabled) Enable(c);
		}
		static void Enable(Component c)
		{
			if (c._onEnableCalled) return;
			c._onEnableCalled = true;
			c.OnEngineEnable();
			if (c is MonoBehaviour) Messages.CallLifecycle(c, "OnEnable");
		}
		static void Disable(Component c)
		{
			if (!c._onEnableCalled) return;
			c._onEnableCalled = false;
			c.OnEngineDisable();
			if (c is MonoBehaviour) Messages.CallLifecycle(c, "OnDisable");
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> r = new List<GameObject>();
			void Walk(GameObject g) { r.Add(g); foreach (Transform t in g.transform.Children()) Walk(t.gameObject); }
			Walk(go);
			return r;
		}

		internal static void OnHierarchyActiveChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Subtree(go))
			{
				if (g._destroyed || g.activeInHierarchy != nowActive) continue;
				foreach (Component c in g._components.ToArray())
				{
					if (c._destroyed) continue;
					if (nowActive) Awaken(c);
					else
					{
						Disable(c);
						if (c is MonoBehaviour m) StopCoroutines(m);
					}
				}
			}
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			if (b._gameObject == null || !b._awoken || !b._gameObject.activeInHierarchy) return;
			if (b._enabled) Enable(b); else Disable(b);
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			foreach (GameObject g in Subtree(go))
			{
				if (g._inScene == inScene) continue;
				g._inScene = inScene;
				if (inScene)
				{
					Register(g);
					foreach (Component c in g._components) if (c is MonoBehaviour || c is Animation) _live.Add((Behaviour)c);
				}
				else _objects.Remove(g);
			}
		}

		// ---------------- destroy ----------------
		internal static void ScheduleDestroy(Object obj, float t) { _destroyQueue.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> all = Subtree(go);
				foreach (GameObject g in all)
					foreach (Component c in g._components.ToArray()) Disable(c);
				foreach (GameObject g in all)
					foreach (Component c in g._components.ToArray())
						if (c._awoken && c is MonoBehaviour) Messages.CallLifecycle(c, "OnDestroy");
				if (go.transform._parent != null) { go.transform._parent._children.Remove(go.transform); go.transform._parent = null; }
				foreach (GameObject g in all)
				{
					g._destroyed = true;
					foreach (Component c in g._components) Forget(c);
					_objects.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				Disable(c);
				if (c._awoken && c is MonoBehaviour) Messages.CallLifecycle(c, "OnDestroy");
				Forget(c);
				c._gameObject?._components.Remove(c);
			}
			else obj._destroyed = true;
		}
		static void Forget(Component c)
		{
			c._destroyed = true;
			if (c is Behaviour b) _live.Remove(b);
			if (c is MonoBehaviour m) StopCoroutines(m);
		}

		// ---------------- coroutines ----------------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner._gameObject == null || !owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { Owner = owner };
			co.Stack.Push(routine);
			_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in _coroutines.ToArray())
				if (co.Owner == (object)owner) { co.Done = true; _coroutines.Remove(co); }
		}

		static void Step(Coroutine co)
		{
			co.Wait = null; co.WaitUntil = 0; co.WaitEndOfFrame = false;
			while (true)
			{
				IEnumerator top = co.Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.Done) return;
				if (!moved)
				{
					co.Stack.Pop();
					if (co.Stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object cur = top.Current;
				co.YieldFrame = Time.frameCount;
				switch (cur)
				{
					case IEnumerator nested: co.Stack.Push(nested); continue;
					case WaitForSeconds w: co.WaitUntil = Time.time + w.m_Seconds; return;
					case WaitForEndOfFrame _: co.WaitEndOfFrame = true; return;
					default: co.Wait = cur; return;
				}
			}
		}
		static void Finish(Coroutine co) { co.Done = true; _coroutines.Remove(co); }

		static bool Ready(Coroutine co)
		{
			if (co.WaitEndOfFrame) return false;
			if (co.Wait is Coroutine other) return other.Done;
			if (co.Wait is WWW www) return www.isDone;
			if (co.WaitUntil > 0) return Time.time >= co.WaitUntil && Time.frameCount > co.YieldFrame;
			return Time.frameCount > co.YieldFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (co.Done) continue;
				if (co.Owner._destroyed) { Finish(co); continue; }
				if (endOfFrame ? co.WaitEndOfFrame : Ready(co)) Step(co);
			}
		}

		// ---------------- the host's delayed calls ----------------
		internal static void HostInvoke(float delay, Action action)
		{
			_hostInvokes.Add(new InvokeEntry { due = Time.realtimeSinceStartup + delay, action = action });
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry i in _hostInvokes.ToArray())
			{
				if (Time.realtimeSinceStartup < i.due) continue;
				_hostInvokes.Remove(i);
				try { i.action(); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		// ---------------- scenes ----------------
		internal static void RequestLevel(string name) { _pendingScene = name; }

		internal static void ApplySceneLoad()
		{
			string name = _pendingScene;
			_pendingScene = null;
			if (name == null) return;
			foreach (GameObject go in _objects.ToArray())
				if (!go._destroyed && go.transform._parent == null && !go._dontDestroy) DestroyNow(go);
			LoadedLevelName = name;
			// Scenes are built here instead of being read from a scene file, unlike Unity, which
			// loads the level's saved objects. The stub first destroys every root object not
			// marked to survive the load. It then creates a camera object tagged MainCamera with a
			// Camera and an AudioListener, and a root object named after the level. That object
			// gets the non-abstract MonoBehaviour class with the same simple name; when there is
			// no such class, only an error is logged.
			Type sceneType = TypeFinder.Find(name, typeof(MonoBehaviour));
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0f, 1f, -10f);
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
			GameObject sceneObject = new GameObject(name);
			if (sceneType != null) sceneObject.AddComponent(sceneType);
			else Debug.LogError("LoadLevel: no scene class named '" + name + "'");
			Debug.Log("[scene] loaded " + name);
		}

		// ---------------- the frame ----------------
		internal static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
			{
				if (m._started || !m.IsRunning) continue;
				m._started = true;
				object r = Messages.CallLifecycle(m, "Start");
				if (r is IEnumerator e && !m._destroyed) StartCoroutine(m, e);
			}
			CallAll("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Animation a in Live<Animation>()) if (a.IsRunning) a.Step(Time.deltaTime);
			CallAll("LateUpdate");
			GUI.Labels.Clear();
			// OnGUI is called only once per frame here, unlike Unity, which calls it once for each
			// GUI event, such as layout and repaint. GUI.Labels therefore holds exactly one pass
			// of labels.
			CallAll("OnGUI");
			RunCoroutines(true);
			foreach (var d in _destroyQueue.ToArray())
				if (Time.time >= d.time || d.obj._destroyed) { _destroyQueue.Remove(d); DestroyNow(d.obj); }
			if (_pendingScene != null) ApplySceneLoad();
			Input.EndFrame();
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (m._started && !m._destroyed && m.IsRunning) Messages.CallLifecycle(m, message);
		}

		internal static void BroadcastToAll(string message, object arg)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (!m._destroyed && m.IsRunning) Messages.Send(m, message, arg);
		}
	}

	/// <summary>Finds and calls script methods by name (private and inherited ones included).</summary>
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> _cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			if (_cache.TryGetValue((type, name), out MethodInfo[] r)) return r;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			r = list.ToArray();
			_cache[(type, name)] = r;
			return r;
		}

		/// <summary>Calls the parameterless message if the script has it.</summary>
		internal static object CallLifecycle(Component c, string name)
		{
			foreach (MethodInfo m in Find(c.GetType(), name))
				if (m.GetParameters().Length == 0) return Invoke(m, c, null);
			return null;
		}

		/// <summary>SendMessage: true if a method with that name was found.</summary>
		internal static bool Send(Component c, string name, object arg)
		{
			MethodInfo[] ms = Find(c.GetType(), name);
			if (ms.Length == 0) return false;
			Call(c, name, arg);
			return true;
		}

		static object Call(Component c, string name, object arg)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in Find(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType || ps[0].HasDefaultValue : ps[0].ParameterType.IsInstanceOfType(arg)))
				{ best = m; break; }
				if (ps.Length == 0 && best == null) best = m;
			}
			if (best == null)
			{
				MethodInfo[] all = Find(c.GetType(), name);
				if (all.Length > 0) best = all[0];
			}
			if (best == null) return null;
			ParameterInfo[] p = best.GetParameters();
			object[] args = p.Length == 0 ? null : new object[] { ConvertArg(arg, p[0]) };
			return Invoke(best, c, args);
		}

		static object ConvertArg(object arg, ParameterInfo p)
		{
			Type t = p.ParameterType;
			if (arg == null) return p.HasDefaultValue ? p.DefaultValue : (t.IsValueType ? Activator.CreateInstance(t) : null);
			if (t.IsInstanceOfType(arg)) return arg;
			try { return Convert.ChangeType(arg, t); } catch { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}
	}

	/// <summary>Finds a class by its simple name in the loaded assemblies (the game's, NGUI's, the engine's).</summary>
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> _cache = new Dictionary<string, Type>();
		static bool _loadedRefs;

		internal static Type Find(string name, Type baseType)
		{
			string key = name + "|" + baseType.FullName;
			if (_cache.TryGetValue(key, out Type t)) return t;
			t = Search(name, baseType);
			if (t == null && !_loadedRefs)
			{
				_loadedRefs = true;
				foreach (string a in new[] { "Game", "UnityEngine" })
					try { System.Reflection.Assembly.Load(a); } catch { }
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies().ToArray())
					foreach (AssemblyName an in asm.GetReferencedAssemblies())
						try { Assembly.Load(an); } catch { }
				t = Search(name, baseType);
			}
			if (t != null) _cache[key] = t;
			return t;
		}

		static Type Search(string name, Type baseType)
		{
			Type best = null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type t in types)
				{
					if (t.Name != name || !baseType.IsAssignableFrom(t) || t.IsAbstract) continue;
					if (t.Namespace == null) return t;
					if (best == null || t.Namespace == "UnityEngine") best = t;
				}
			}
			return best;
		}
	}
}
