// Replacement for NGUI's UIButtonColor, written for this project from its callers: tweenTarget, the
// object whose widget shows the button's states (the button's own object unless set).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

	[System.NonSerialized] protected bool mInitDone;

	protected void Awake()
	{
		if (!mInitDone) OnInit();
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}
