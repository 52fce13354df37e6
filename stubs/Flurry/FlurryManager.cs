// Stand-in for the Flurry Analytics Unity plug-in's FlurryManager component (the members
// Flurry_Log.cs and AppInstance.cs use): nothing is sent anywhere; each event is written to the
// log with its parameters ("[flurry] ...").
using System.Collections;
using System.Linq;
using UnityEngine;

public class FlurryManager : MonoBehaviour
{
	public string apiKey_Android = string.Empty;

	public static void logEvent(string eventName)
	{
		Debug.Log("[flurry] " + eventName);
	}

	public static void logEvent(string eventName, Hashtable parameters)
	{
		string text = parameters == null ? "" : string.Join(", ",
			parameters.Keys.Cast<object>().Select(k => k + "=" + parameters[k]).OrderBy(s => s, System.StringComparer.Ordinal));
		Debug.Log("[flurry] " + eventName + " {" + text + "}");
	}

	public static void onError(string errorId, string message, string errorClass)
	{
		Debug.Log("[flurry] error " + errorId + ": " + message + " (" + errorClass + ")");
	}
}
