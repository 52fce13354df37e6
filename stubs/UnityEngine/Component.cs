// Stand-in for the Unity engine (UnityEngine) written for this project: Component, Behaviour,
// MonoBehaviour (coroutines) and ScriptableObject.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken, _started, _onEnableCalled;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject == null ? null : _gameObject.transform; } }
		public override string name
		{
			get { return _gameObject == null ? base.name : _gameObject.name; }
			set { if (_gameObject == null) base.name = value; else _gameObject.name = value; }
		}

		/// <summary>What a person would see of this component on screen; null = nothing to tell.</summary>
		public virtual string Describe() { return null; }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

		/// <summary>Engine hook after Instantiate copied this component from src (fields already copied).</summary>
		internal virtual void OnCloned(Component src, Func<object, object> remap) { }
		internal virtual void OnEngineEnable() { }
		internal virtual void OnEngineDisable() { }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.OnEnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
		internal bool IsRunning { get { return isActiveAndEnabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public class ScriptableObject : Object
	{
	}
}
