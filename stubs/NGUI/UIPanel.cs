// Replacement for NGUI's UIPanel (the group of widgets drawn together), written for this project from
// its callers: finalAlpha and RebuildAllDrawCalls (UISpriteNumber).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	public int depth;

	[System.NonSerialized] internal readonly List<UIWidget> widgets = new List<UIWidget>();

	// This panel's alpha times the alpha of the panels above it.
	public float finalAlpha
	{
		get
		{
			UIPanel parent = null;
			Transform t = transform.parent;
			if (t != null) parent = t.gameObject.GetComponentInParent<UIPanel>();
			return parent != null ? mAlpha * parent.finalAlpha : mAlpha;
		}
	}

	// Every widget of the panel refills its geometry.
	public void RebuildAllDrawCalls()
	{
		foreach (UIWidget w in widgets)
			if (w != null) w.mChanged = true;
	}

	// The panel a widget belongs to: the nearest one above it, or a new one on the root of its tree.
	public static UIPanel Find(Transform trans)
	{
		UIPanel p = trans.gameObject.GetComponentInParent<UIPanel>();
		if (p != null) return p;
		Transform root = trans;
		while (root.parent != null) root = root.parent;
		return root.gameObject.AddComponent<UIPanel>();
	}
}
