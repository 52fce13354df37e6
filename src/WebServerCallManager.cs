using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Calls the game's web server at start-up: the user key, and the ranking tables with the ad
/// orders and the cross-promotion flag, all kept in ServerData and saved. Replies are JSON. When
/// the server can't be reached or the reply is unreadable, ServerData keeps what it last saved.
/// </summary>
public class WebServerCallManager
{
	/// <summary>
	/// The web server's address, a setting: this machine by default, or the GAME_WEB_URL
	/// environment variable.
	/// </summary>
	public static string	_URL = GetDefaultURL();

	static string	GetDefaultURL()
	{
		string url = System.Environment.GetEnvironmentVariable("GAME_WEB_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = "http://127.0.0.1:8780/";
		}

		return url.EndsWith("/") ? url : url + "/";
	}

	#region methods
	/// <summary>
	/// Asks for a user key, once: a stored key is kept.
	/// </summary>
	public void	Rq_User_Key()
	{
		if (string.IsNullOrEmpty(AppInstance.Instance._ServerData._Key) == false)
		{
			return;
		}

		AppInstance.Instance.StartCoroutine(Request("user_key", OnRs_User_Key));
	}

	/// <summary>
	/// Sends the key's best and total scores and gets back the ranking tables computed from every
	/// key's scores. An empty key (first run) sends no scores.
	/// </summary>
	public void	Rq_T_Ranking(string Key, int TopScore, int TotalScore)
	{
		string query = string.Format("t_ranking?key={0}&top={1}&total={2}",
		                             System.Uri.EscapeDataString(Key ?? string.Empty), TopScore, TotalScore);

		AppInstance.Instance.StartCoroutine(Request(query, OnRs_T_Ranking));
	}

	IEnumerator	Request(string Query, System.Action<JsonData> OnReply)
	{
		WWW www = new WWW(_URL + Query);
		yield return www;

		if (string.IsNullOrEmpty(www.error) == false)
		{
			Debug.Log("WebServerCallManager : " + Query + " failed, keeping the saved data : " + www.error);
			yield break;
		}

		try
		{
			OnReply(JsonMapper.ToObject(www.text));
		}
		catch (System.Exception e)
		{
			Debug.Log("WebServerCallManager : " + Query + " unreadable reply, keeping the saved data : " + e.Message);
		}
	}

	void	OnRs_User_Key(JsonData Reply)
	{
		AppInstance.Instance._ServerData._Key = (string)Reply["key"];
		AppInstance.Instance._ServerData.Save();

		Debug.Log("WebServerCallManager : user key " + AppInstance.Instance._ServerData._Key);
	}

	/// <summary>
	/// Reply: { "Top" and "Total": { "thirty": [scores, descending], "percent": [{ "percent", "score" },
	/// percent rising] }, "video_ads_order": [..], "interstitial_ads_order": [..], "show_soul_taker": bool }.
	/// Everything is read before ServerData changes, so a bad reply changes nothing.
	/// </summary>
	void	OnRs_T_Ranking(JsonData Reply)
	{
		int Max = (int)eRankingType.Max;
		Dictionary<int, int>[] ThirtyRankingTables = new Dictionary<int, int>[Max];
		Dictionary<int, ServerData.RankingData>[] RankingTables = new Dictionary<int, ServerData.RankingData>[Max];

		for (int i = 0; i < Max; ++i)
		{
			JsonData Table = Reply[((eRankingType)i).ToString()];

			ThirtyRankingTables[i] = new Dictionary<int, int>();
			JsonData Thirty = Table["thirty"];
			for (int r = 0; r < Thirty.Count; ++r)
			{
				ThirtyRankingTables[i].Add(r, (int)Thirty[r]);
			}

			RankingTables[i] = new Dictionary<int, ServerData.RankingData>();
			JsonData Percent = Table["percent"];
			for (int r = 0; r < Percent.Count; ++r)
			{
				ServerData.RankingData rankingData = new ServerData.RankingData();
				rankingData._Percent = ToFloat(Percent[r]["percent"]);
				rankingData._Score = (int)Percent[r]["score"];
				RankingTables[i].Add(r, rankingData);
			}
		}

		int[] VideoAdsOrder = ToIntArray(Reply["video_ads_order"]);
		int[] InterstitialAdsOrder = ToIntArray(Reply["interstitial_ads_order"]);
		bool ShowSoulTaker = (bool)Reply["show_soul_taker"];

		ServerData serverData = AppInstance.Instance._ServerData;
		serverData._ThirtyRankingTables = ThirtyRankingTables;
		serverData._RankingTables = RankingTables;
		serverData._VideoAdsOrder = VideoAdsOrder;
		serverData._InterstitialAdsOrder = InterstitialAdsOrder;
		serverData._showSoulTaker = ShowSoulTaker;
		serverData._ServerCallDate = System.DateTime.Today;
		serverData.Save();

		Debug.Log(string.Format("WebServerCallManager : ranking tables Top {0}/{1}, Total {2}/{3} rows",
		                        ThirtyRankingTables[0].Count, RankingTables[0].Count, ThirtyRankingTables[1].Count, RankingTables[1].Count));
	}

	static float	ToFloat(JsonData Value)
	{
		if (Value.IsDouble)
		{
			return (float)(double)Value;
		}

		return Value.IsLong ? (long)Value : (int)Value;
	}

	static int[]	ToIntArray(JsonData Values)
	{
		int[] Result = new int[Values.Count];
		for (int i = 0; i < Values.Count; ++i)
		{
			Result[i] = (int)Values[i];
		}

		return Result;
	}
	#endregion
}
