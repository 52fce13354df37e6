// Replacement for NGUI's UIButton, written for this project from its callers: onClick (run when the
// button is clicked and enabled), isEnabled (the behaviour and its collider; when false the target
// sprite shows disabledSprite), normalSprite / disabledSprite. Described as `button` or
// `button (disabled)`.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	public string disabledSprite;

	// The sprite on tweenTarget that shows the state.
	[System.NonSerialized] UISprite mSprite;
	[System.NonSerialized] bool mShowsDisabled;

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = tweenTarget != null ? tweenTarget.GetComponent<UISprite>() : null;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
	}

	// A click reaches the button only through an enabled collider of an enabled button.
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			ShowState(!value);
		}
	}

	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (!mShowsDisabled) SetSprite(value);
		}
	}

	protected void OnEnable()
	{
		if (!mInitDone) OnInit();
		ShowState(!isEnabled);
	}

	void ShowState(bool disabled)
	{
		if (!mInitDone) OnInit();
		mShowsDisabled = disabled;
		if (disabled && !string.IsNullOrEmpty(disabledSprite)) SetSprite(disabledSprite);
		else SetSprite(mNormalSprite);
	}

	void SetSprite(string name)
	{
		if (mSprite != null && !string.IsNullOrEmpty(name)) mSprite.spriteName = name;
	}

	// Sent by the UI camera (NGUIHost.Tap) to the clicked object.
	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}

	public override string Describe()
	{
		return isEnabled ? "button" : "button (disabled)";
	}
}
