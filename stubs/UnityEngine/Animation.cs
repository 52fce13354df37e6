// Stand-in for the Unity engine (UnityEngine) written for this project: the legacy Animation
// component. Clips have a name and a length; each playing state's time advances with
// Time.deltaTime * speed (Once stops at the end, Loop wraps, ClampForever holds) and the clip's
// AnimationEvents call their function on the GameObject's scripts when their time is passed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate = 0 }

	public sealed class AnimationEvent
	{
		public string functionName { get; set; } = "";
		public Object objectReferenceParameter { get; set; }
		public float time { get; set; }
		public SendMessageOptions messageOptions { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public void AddEvent(AnimationEvent evt)
		{
			int i = _events.Count;
			while (i > 0 && _events[i - 1].time > evt.time) i--;
			_events.Insert(i, evt);
		}
		internal override void OnShallowCloned() { }
	}

	public sealed class AnimationState
	{
		internal bool _fresh;
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public float length { get { return clip == null ? 0f : clip.length; } }
		internal WrapMode Mode
		{
			get
			{
				// Default is treated as Once in this stub. In Unity, Default falls back to the
				// wrap mode set higher up, on the Animation component or on the clip.
				return wrapMode == WrapMode.Default ? WrapMode.Once : wrapMode;
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> _states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name]
		{
			get { foreach (AnimationState s in _states) if (s.name == name) return s; return null; }
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(_states).GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState old = this[newName];
			if (old != null) _states.Remove(old);
			_states.Add(new AnimationState(clip, newName) { weight = 0f });
		}

		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = _states.Find(x => x.clip == clip) ;
			if (s == null) { AddClip(clip, clip.name); s = this[clip.name]; }
			return Play(s.name);
		}
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in _states)
				if (o != s && o.layer == s.layer) { o.enabled = false; o.time = 0f; o._fresh = false; }
			Start(s);
			return true;
		}
		static void Start(AnimationState s)
		{
			if (!s.enabled) { s.time = 0f; s._fresh = true; }
			s.enabled = true;
			s.weight = 1f;
		}
		/// <summary>
		/// The fadeLength argument is ignored, so the state starts at once like Play. Unity blends
		/// the new state in over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; s._fresh = false; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; s._fresh = false; } }

		internal override void OnEngineEnable() { if (playAutomatically && clip != null) Play(); }

		internal override void OnCloned(Component src, Func<object, object> remap)
		{
			Animation a = (Animation)src;
			_states = new List<AnimationState>();
			foreach (AnimationState s in a._states)
				_states.Add(new AnimationState(s.clip, s.name) { wrapMode = s.wrapMode, speed = s.speed, layer = s.layer });
		}

		/// <summary>Advances the playing states by dt and fires the events passed.</summary>
		internal void Step(float dt)
		{
			foreach (AnimationState s in _states.ToArray())
			{
				if (!s.enabled || _destroyed) continue;
				bool fresh = s._fresh;
				s._fresh = false;
				float len = s.length, prev = s.time, next = prev + dt * s.speed;
				if (s.speed < 0) { s.time = Math.Max(0f, next); continue; }
				switch (s.Mode)
				{
					case WrapMode.Loop:
					// PingPong wraps to the start exactly like Loop in this stub. In Unity,
					// PingPong plays the clip backwards after each end instead of restarting it.
					case WrapMode.PingPong:
						if (len <= 0) { s.time = next; break; }
						int guard = 0;
						while (next >= len && guard++ < 1000 && s.enabled)
						{
							Fire(s, prev, len, fresh);
							next -= len; prev = 0f; fresh = true;
						}
						if (s.enabled) { Fire(s, prev, next, fresh); s.time = next; }
						break;
					case WrapMode.ClampForever:
						if (prev < len || fresh) Fire(s, prev, Math.Min(next, len), fresh);
						s.time = Math.Min(next, len);
						break;
					default:
						if (next >= len)
						{
							Fire(s, prev, len, fresh);
							s.enabled = false; s.time = 0f;
						}
						else { Fire(s, prev, next, fresh); s.time = next; }
						break;
				}
			}
		}

		// Events with time in (from, to], or [from, to] on the state's first step.
		void Fire(AnimationState s, float from, float to, bool inclusiveFrom)
		{
			if (s.clip == null || s.clip._events.Count == 0) return;
			foreach (AnimationEvent e in s.clip._events.ToArray())
			{
				if (!(e.time > from || (inclusiveFrom && e.time == from)) || e.time > to) continue;
				SendEvent(e);
				if (_destroyed || !s.enabled) return;
			}
		}

		void SendEvent(AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in gameObject._components.ToArray())
			{
				if (c._destroyed || !(c is MonoBehaviour)) continue;
				foreach (MethodInfo m in Messages.Find(c.GetType(), e.functionName))
				{
					ParameterInfo[] ps = m.GetParameters();
					object[] args = null;
					if (ps.Length == 1)
						args = new object[] { typeof(Object).IsAssignableFrom(ps[0].ParameterType) ? e.objectReferenceParameter : null };
					Messages.Invoke(m, c, args);
					received = true;
					break;
				}
			}
			if (!received && e.messageOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! (" + name + ")");
		}

		public override string Describe()
		{
			AnimationState top = null;
			foreach (AnimationState s in _states) if (s.enabled && (top == null || s.layer >= top.layer)) top = s;
			return top == null ? "anim stopped" : "anim " + top.name;
		}
	}
}
