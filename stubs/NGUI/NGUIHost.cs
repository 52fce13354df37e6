// Replacement for NGUI's touch-to-click path (UICamera raycast + OnClick message), written for this
// project: the play/ program and tests tap a button by its name or path instead of a screen point.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class NGUIHost
{
	// Finds the object named nameOrPath (a name, or a path suffix such as "Menu/Button_Play"; "(Clone)"
	// may be left out) carrying a UIButton, or failing that a script with an OnClick method; among
	// several, the one of the most recently created panel. If it is active and enabled, delivers the
	// click as NGUI does: UICamera.currentTouch on it, then the OnClick message (a UIButton runs its
	// onClick list). Returns what happened.
	public static string Tap(string nameOrPath)
	{
		string[] want = Split(nameOrPath);
		if (want.Length == 0) return "tap: no name given";

		List<GameObject> buttons = new List<GameObject>();
		List<GameObject> others = new List<GameObject>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!Matches(go, want)) continue;
			if (go.GetComponent<UIButton>() != null) buttons.Add(go);
			else if (HasOnClick(go)) others.Add(go);
		}
		if (buttons.Count == 0 && others.Count == 0) return "tap " + nameOrPath + ": not found";

		GameObject target = Top(buttons, true) ?? Top(others, true);
		if (target == null)
		{
			GameObject any = Top(buttons, false) ?? Top(others, false);
			return "tap " + nameOrPath + ": " + PathOf(any) + " is inactive";
		}

		UIButton button = target.GetComponent<UIButton>();
		Collider col = target.GetComponent<Collider>();
		if (button != null ? !button.isEnabled : (col != null && !col.enabled))
			return "tap " + nameOrPath + ": " + PathOf(target) + " is disabled";

		UICamera.MouseOrTouch touch = new UICamera.MouseOrTouch();
		touch.current = target;
		UICamera.currentTouch = touch;
		try
		{
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			UICamera.currentTouch = null;
		}
		return "tapped " + PathOf(target);
	}

	static string[] Split(string path)
	{
		List<string> r = new List<string>();
		if (path != null)
			foreach (string s in path.Trim().Split('/'))
				if (s.Length > 0) r.Add(s.Replace("(Clone)", ""));
		return r.ToArray();
	}

	static bool Matches(GameObject go, string[] want)
	{
		Transform t = go.transform;
		for (int i = want.Length - 1; i >= 0; i--)
		{
			if (t == null || t.gameObject.name.Replace("(Clone)", "") != want[i]) return false;
			t = t.parent;
		}
		return true;
	}

	static bool HasOnClick(GameObject go)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			if (mb.GetType().GetMethod("OnClick", flags) != null) return true;
		return false;
	}

	// The candidate of the most recently created panel (then the most recently created object).
	static GameObject Top(List<GameObject> list, bool activeOnly)
	{
		GameObject best = null;
		int bestPanel = 0, bestId = 0;
		foreach (GameObject go in list)
		{
			if (activeOnly && !go.activeInHierarchy) continue;
			UIPanel p = go.GetComponentInParent<UIPanel>();
			int panelId = p != null ? p.gameObject.GetInstanceID() : go.GetInstanceID();
			int id = go.GetInstanceID();
			if (best == null || panelId > bestPanel || (panelId == bestPanel && id > bestId))
			{
				best = go;
				bestPanel = panelId;
				bestId = id;
			}
		}
		return best;
	}

	static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}
}
