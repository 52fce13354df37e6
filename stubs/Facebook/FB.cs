// Stand-in for the Facebook SDK for Unity (namespace Facebook: FB, FBResult, HttpMethod and the
// callback delegates), with the members FaceBookManager.cs calls. It signs in a stand-in
// account, logs what it would post ("[facebook] ..."), and answers through the callbacks a
// moment later on the frame loop, as the SDK's native side does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook
{
	/// <summary>
	/// Init, Login, Feed and API share static sign-in state, which Reset clears, and reply after
	/// ReplySeconds.
	/// </summary>
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	/// <summary>
	/// This stub has only POST; the SDK's HttpMethod also has GET and DELETE.
	/// </summary>
	public enum HttpMethod
	{
		POST,
	}

	public class FBResult
	{
		public FBResult(string text, string error = null)
		{
			Text = text;
			Error = error;
		}

		public string Error { get; private set; }
		public string Text { get; private set; }
		public Texture2D Texture { get; }
	}

	public sealed class FB
	{
		// The account the stand-in signs in; a setting of the stand-in.
		public static string StandInUserId = "100000000000001";
		public static float ReplySeconds = 0.5f;

		static bool _IsInitialized;
		static bool _IsLoggedIn;
		static int _PostCount;

		public static bool IsInitialized { get { return _IsInitialized; } }
		public static bool IsLoggedIn { get { return _IsLoggedIn; } }
		public static string UserId { get { return _IsLoggedIn ? StandInUserId : ""; } }

		public static void Reset()
		{
			_IsInitialized = _IsLoggedIn = false;
			_PostCount = 0;
		}

		/// <summary>
		/// onHideUnity and authResponse are ignored here; the SDK calls onHideUnity when its UI
		/// hides the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			Debug.Log("[facebook] Init");
			_IsInitialized = true;
			if (onInitComplete != null)
				EngineHost.Invoke(ReplySeconds, () => onInitComplete());
		}

		public static void Login(string scope = "", FacebookDelegate callback = null)
		{
			Debug.Log("[facebook] Login scope=" + scope);
			EngineHost.Invoke(ReplySeconds, () =>
			{
				FBResult result;
				if (!_IsInitialized)
					result = new FBResult(null, "FB.Init() has not been called");
				else
				{
					_IsLoggedIn = true;
					result = new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + StandInUserId + "\"}");
				}
				Debug.Log("[facebook] Login " + (result.Error == null ? "succeeded" : "failed: " + result.Error));
				if (callback != null)
					callback(result);
			});
		}

		public static void Feed(
			string toId = "",
			string link = "",
			string linkName = "",
			string linkCaption = "",
			string linkDescription = "",
			string picture = "",
			string mediaSource = "",
			string actionName = "",
			string actionLink = "",
			string reference = "",
			Dictionary<string, string[]> properties = null,
			FacebookDelegate callback = null)
		{
			FBResult result;
			if (!_IsLoggedIn)
				result = new FBResult(null, "not logged in");
			else
			{
				Debug.Log("[facebook] Feed post to=" + toId + " link=" + link + " linkName=\"" + linkName + "\" linkCaption=\"" + linkCaption
					+ "\" linkDescription=" + linkDescription + " picture=" + picture + " mediaSource=" + mediaSource
					+ " actionName=" + actionName + " actionLink=" + actionLink + " reference=" + reference
					+ (properties == null ? "" : " properties=" + string.Join(";", properties.Select(p => p.Key + "=" + string.Join(",", p.Value)))));
				result = new FBResult("{\"id\":\"" + StandInUserId + "_" + (++_PostCount) + "\"}");
			}
			Reply(callback, result);
		}

		/// <summary>
		/// formData is ignored and no Graph API request is made, unlike the SDK; any query gets a
		/// made-up id.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
		{
			FBResult result;
			if (!_IsLoggedIn)
				result = new FBResult(null, "not logged in");
			else
			{
				Debug.Log("[facebook] API " + method + " " + query);
				result = new FBResult("{\"id\":\"" + StandInUserId + "_" + (++_PostCount) + "\"}");
			}
			Reply(callback, result);
		}

		static void Reply(FacebookDelegate callback, FBResult result)
		{
			if (result.Error != null)
				Debug.Log("[facebook] error: " + result.Error);
			if (callback != null)
				EngineHost.Invoke(ReplySeconds, () => callback(result));
		}
	}
}
