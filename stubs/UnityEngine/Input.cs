// Stand-in for the Unity engine (UnityEngine) written for this project: Input (mouse button 0,
// one touch, keys), fed by EngineHost.Touch / EngineHost.PressKey one event per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Queue<(TouchPhase phase, Vector2 pos)> _pending = new Queue<(TouchPhase, Vector2)>();
		static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		static bool _touching, _down, _up;
		static Touch _touch;
		static Vector3 _mouse;

		/// <summary>
		/// Setting this has no effect here: at most one touch is ever reported. Unity tracks
		/// several simultaneous touches when multi-touch is on.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return _mouse; } }
		public static int touchCount { get { return _touching || _up ? 1 : 0; } }
		/// <summary>
		/// The index is ignored, and the single current touch is returned. Unity returns the touch
		/// at that index.
		/// </summary>
		public static Touch GetTouch(int index) { return _touch; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

		internal static void Feed(TouchPhase phase, Vector2 pos) { _pending.Enqueue((phase, pos)); }
		internal static void FeedKey(KeyCode key) { _pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			_keysDown.Clear();
			foreach (KeyCode k in _pendingKeys) _keysDown.Add(k);
			_pendingKeys.Clear();
			if (_pending.Count == 0) return;
			var (phase, pos) = _pending.Dequeue();
			bool began = phase == TouchPhase.Began || !_touching;
			_touch = new Touch
			{
				phase = began && phase != TouchPhase.Ended && phase != TouchPhase.Canceled ? TouchPhase.Began : phase
			};
			_mouse = new Vector3(pos.x, pos.y, 0f);
			_down = _touch.phase == TouchPhase.Began;
			_up = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
			_touching = !_up;
		}

		internal static void EndFrame()
		{
			_down = false;
			if (_up) { _up = false; _touching = false; }
			else if (_touching) _touch.phase = TouchPhase.Stationary;
		}

		internal static void Reset()
		{
			_pending.Clear(); _pendingKeys.Clear(); _keysDown.Clear();
			_touching = _down = _up = false; _touch = default(Touch); _mouse = Vector3.zero;
		}
	}
}
