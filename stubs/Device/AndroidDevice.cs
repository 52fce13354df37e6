// Stand-in for the Android phone behind AndroidJavaClass/AndroidJavaObject: the game's Android
// activity (its static m_instance) and the Java code it wraps (network state, Google Play Games
// sign-in and achievements, the Twitter client, video and interstitial ad networks, the banner,
// the home-screen shortcut). It keeps the device's state, logs every call ("[device] ..."), and
// answers as the Java side does, by UnitySendMessage(object name, method, string) to the game's
// Native* receivers, later on the frame loop (EngineHost.Invoke). No ad or service grants anything
// itself: the game rewards a completed video on its own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		// Seconds a video ad plays, an interstitial stays up, and a service takes to answer.
		public static float VideoSeconds = 3f;
		public static float InterstitialSeconds = 2f;
		public static float ReplySeconds = 0.5f;

		static bool _Online = true;
		static bool _GooglePlaySignedIn;
		static bool _TwitterSignedIn;
		static bool _ShortcutAdded;
		static bool _AdShowing;
		static readonly Dictionary<string, bool> _Achievements = new Dictionary<string, bool>();
		static readonly List<string> _Tweets = new List<string>();
		static AndroidJavaObject _Activity;

		public static bool ShortcutAdded { get { return _ShortcutAdded; } }
		public static IList<string> Tweets { get { return _Tweets; } }
		public static IDictionary<string, bool> Achievements { get { return _Achievements; } }

		static AndroidDevice() { LoadAccount(); }

		/// <summary>
		/// Back to a fresh phone: online, signed out of everything; the Play Games account keeps
		/// only the unlocks saved beside the PlayerPrefs file.
		/// </summary>
		public static void Reset()
		{
			_Online = true;
			_GooglePlaySignedIn = _TwitterSignedIn = _ShortcutAdded = _AdShowing = false;
			_Achievements.Clear();
			_Tweets.Clear();
			_Activity = null;
			LoadAccount();
		}

		// The Play Games account's unlocks outlive the app, as the service keeps them: one id a
		// line in a file beside the PlayerPrefs file.
		static string AccountPath
		{
			get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(EngineHost.PlayerPrefsPath)), "GooglePlayAccount.txt"); }
		}

		static void LoadAccount()
		{
			if (System.IO.File.Exists(AccountPath))
				foreach (string id in System.IO.File.ReadAllLines(AccountPath))
					if (id.Length != 0) _Achievements[id] = true;
		}

		/// <summary>
		/// The achievements set up for the game on the Play Games service (locked until unlocked);
		/// GooglePlayGame_RequestAchieve reports these and the ones unlocked so far.
		/// </summary>
		public static void DefineAchievements(params string[] ids)
		{
			foreach (string id in ids)
				if (!_Achievements.ContainsKey(id))
					_Achievements[id] = false;
		}

		/// <summary>
		/// Switches the network on or off; on a change the activity's connectivity receiver
		/// tells the game (AndroidJavaConnect.NativeNetworkStatus "true"/"false").
		/// </summary>
		public static void SetOnline(bool online)
		{
			bool changed = _Online != online;
			_Online = online;
			Debug.Log("[device] network " + (online ? "online" : "offline"));
			if (changed)
				UnitySendMessage("AndroidJavaConnect", "NativeNetworkStatus", online ? "true" : "false", 0f);
		}

		/// <summary>
		/// The app goes to the background (home key): the activity's onPause sends NativePause.
		/// (Unity's own OnApplicationPause is EngineHost.ApplicationPause.)
		/// </summary>
		public static void Pause()
		{
			Debug.Log("[device] app paused");
			UnitySendMessage("AppInstance", "NativePause", "", 0f);
		}

		/// <summary>The app comes back: the activity's onResume sends NativeResume.</summary>
		public static void Resume()
		{
			Debug.Log("[device] app resumed");
			UnitySendMessage("AppInstance", "NativeResume", "", 0f);
		}

		internal static object GetStatic(string className, string fieldName)
		{
			if (fieldName != "m_instance")
				throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
			if (_Activity == null)
				_Activity = new AndroidJavaObject(className);
			return _Activity;
		}

		/// <summary>
		/// One Java method of the activity. Returns the Java result (null for void). Names are
		/// case-sensitive, as in Java: an unknown name or a wrong argument count throws.
		/// </summary>
		internal static object Call(string className, string method, object[] args)
		{
			args = args ?? new object[0];
			object result = Dispatch(method, args);
			Debug.Log("[device] " + method + "(" + string.Join(", ", args.Select(a => Convert.ToString(a))) + ")"
				+ (result != null ? " -> " + Convert.ToString(result) : ""));
			return result;
		}

		static void NeedArgs(string method, object[] args, int count)
		{
			if (args.Length != count)
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method + " with " + args.Length + " arguments");
		}

		static object Dispatch(string method, object[] args)
		{
			switch (method)
			{
			case "IsOnline":
				NeedArgs(method, args, 0);
				return _Online;

			case "addShortcutIcon":
				NeedArgs(method, args, 0);
				_ShortcutAdded = true;
				return null;

			case "showBanner":
				NeedArgs(method, args, 0);
				return null;

			case "hideBanner":
				NeedArgs(method, args, 0);
				return null;

			// Google Play Games
			case "GooglePlayGame_IsSignIn":
				NeedArgs(method, args, 0);
				return _GooglePlaySignedIn;

			case "GooglePlayGame_SignIn":
				NeedArgs(method, args, 0);
				if (_Online)
				{
					EngineHost.Invoke(ReplySeconds, () =>
					{
						if (!_Online)
							return;
						_GooglePlaySignedIn = true;
						Debug.Log("[device] Google Play Games signed in");
						UnitySendMessage("GooglePlayGame", "NativeGooglePlayGameSignIn", "SignIn", 0f);
					});
				}
				return null;

			case "GooglePlayGame_SignOut":
				NeedArgs(method, args, 0);
				_GooglePlaySignedIn = false;
				return null;

			case "GooglePlayGame_RequestAchieve":
				NeedArgs(method, args, 0);
				if (_Online && _GooglePlaySignedIn)
				{
					// One message per achievement: "<id>_Unlock" or "<id>_Lock".
					foreach (var item in _Achievements.ToList())
						UnitySendMessage("GooglePlayGame", "NativeGooglePlayAchieveState", item.Key + (item.Value ? "_Unlock" : "_Lock"), ReplySeconds);
				}
				return null;

			case "GooglePlayGame_UnlockAchieve":
				NeedArgs(method, args, 1);
				if (!_Online || !_GooglePlaySignedIn)
					return false;
				_Achievements[(string)args[0]] = true;
				System.IO.File.WriteAllLines(AccountPath, _Achievements.Where(a => a.Value).Select(a => a.Key));
				return true;

			case "GooglePlayGame_ShowAchieve":
				NeedArgs(method, args, 0);
				if (!_Online || !_GooglePlaySignedIn)
					return false;
				Debug.Log("[device] achievements screen: " + (_Achievements.Count == 0 ? "none" :
					string.Join(", ", _Achievements.Select(a => a.Key + (a.Value ? " unlocked" : " locked")))));
				return true;

			// Twitter client
			case "TwitterClient_IsSignIn":
				NeedArgs(method, args, 0);
				return _TwitterSignedIn;

			case "TwitterClient_SignIn":
				NeedArgs(method, args, 0);
				if (_Online)
				{
					EngineHost.Invoke(ReplySeconds, () =>
					{
						if (!_Online)
							return;
						_TwitterSignedIn = true;
						Debug.Log("[device] Twitter signed in");
						UnitySendMessage("Twitter", "NativeTwitterLoginComplete", "true", 0f);
					});
				}
				return null;

			case "TwitterClient_Upload":
				NeedArgs(method, args, 1);
				if (!_Online || !_TwitterSignedIn)
					return false;
				_Tweets.Add((string)args[0]);
				Debug.Log("[device] tweeted score " + args[0]);
				return true;

			// Video ads: the mask has one bit per ad network with a video ready.
			case "updateVideoAdReadyMask":
				NeedArgs(method, args, 0);
				UnitySendMessage("VideoAdsManager", "NativeVideoAdReadyMask", _Online ? "1" : "0", 0f);
				return null;

			case "showVideoAds":
				NeedArgs(method, args, 1);
				if (!_Online || _AdShowing || Convert.ToInt32(args[0]) == 0)
					return false;
				_AdShowing = true;
				UnitySendMessage("VideoAdsManager", "NativeVideoStart", "", 0.1f);
				EngineHost.Invoke(0.1f + VideoSeconds, () =>
				{
					_AdShowing = false;
					Debug.Log("[device] video ad watched to the end");
					UnitySendMessage("VideoAdsManager", "NativeVideoEnd", "", 0f);
					UnitySendMessage("VideoAdsManager", "NativeVideoAdsComplete", "Android", 0.05f);
				});
				return true;

			// Interstitial ads
			case "updateInterstitialAdReadyMask":
				NeedArgs(method, args, 0);
				return null;

			case "showInterstitialAds":
				NeedArgs(method, args, 0);
				if (!_Online || _AdShowing)
					return null;
				_AdShowing = true;
				UnitySendMessage("InterstitialAdsManager", "NativeInterstitialStart", "", 0.1f);
				EngineHost.Invoke(0.1f + InterstitialSeconds, () =>
				{
					_AdShowing = false;
					Debug.Log("[device] interstitial ad closed");
					UnitySendMessage("InterstitialAdsManager", "NativeInterstitialEnd", "", 0f);
				});
				return null;
			}

			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + method + " in the activity");
		}

		/// <summary>Java's UnityPlayer.UnitySendMessage: delivered on the frame loop.</summary>
		static void UnitySendMessage(string objectName, string method, string message, float delay)
		{
			EngineHost.Invoke(delay, () =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null)
				{
					Debug.LogWarning("[device] UnitySendMessage: object " + objectName + " not found for " + method);
					return;
				}
				Debug.Log("[device] UnitySendMessage " + objectName + "." + method + "(\"" + message + "\")");
				go.SendMessage(method, message);
			});
		}
	}
}
