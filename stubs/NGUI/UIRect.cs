// Replacement for NGUI's UIRect (base of widgets and panels), written for this project from its
// callers: UISpriteNumber overrides OnStart, which Start calls.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	protected void Start()
	{
		OnStart();
	}

	protected virtual void OnStart() { }
}
