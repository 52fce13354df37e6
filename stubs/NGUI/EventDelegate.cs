// Replacement for NGUI's EventDelegate, written for this project from its callers: a target
// MonoBehaviour and the name of a parameterless method on it (private and inherited ones too),
// called by reflection; lists of them run through Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	// False once the target is destroyed.
	public bool isValid
	{
		get { return mTarget != null && !string.IsNullOrEmpty(mMethodName); }
	}

	public bool Execute()
	{
		if (!isValid) return false;
		MethodInfo m = FindMethod(mTarget.GetType(), mMethodName);
		if (m == null)
		{
			Debug.LogError("EventDelegate: no parameterless method " + mMethodName + " on " + mTarget.GetType().Name);
			return false;
		}
		try
		{
			m.Invoke(mTarget, null);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	static MethodInfo FindMethod(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(flags))
				if (m.Name == name && m.GetParameters().Length == 0) return m;
		}
		return null;
	}

	// Runs every delegate of the list (a snapshot, so handlers may change the list).
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public override string ToString()
	{
		return (mTarget != null ? mTarget.GetType().Name : "null") + "/" + mMethodName;
	}
}
