/*
 * Caches server-provided ranking tables, ad order lists, a user key, a flag and the last server
 * call date, and persists them in PlayerPrefs. Each ranking table exists twice, indexed by
 * eRankingType Top and Total cast to int, and is stored as a count key plus numbered entry keys.
 * The constructor rebuilds the tables with keys from 0 to count minus 1 and parses the
 * comma-separated ad orders. Save writes everything back in the same key layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerData : JSON_File
{
	/// <summary>
	/// One ranking row: a percent and the score for it.
	/// </summary>
	public class RankingData
	{
		public float _Percent;
		public int _Score;
	}

	/// <summary>
	/// For each ranking type, maps an index to a single int; only the values are saved, so
	/// reloading gives keys from 0 onward.
	/// </summary>
	public Dictionary<int, int>[]	_ThirtyRankingTables = new Dictionary<int, int>[2];
	public Dictionary<int, RankingData>[] 	_RankingTables = new Dictionary<int, RankingData>[2];
	
	/// <summary>
	/// Starts at the same default the constructor falls back to for each missing date part.
	/// </summary>
	public System.DateTime		 	_ServerCallDate = new System.DateTime( 2000,1,1); 
	public int[]					_VideoAdsOrder;
	public int[]					_InterstitialAdsOrder;
	
	public string	 				_Key = string.Empty;

	public bool                     _showSoulTaker;

	public ServerData()
	{
		for( int i=0; i<2; ++i )
		{
			_ThirtyRankingTables[i] = new Dictionary<int, int>();
			_RankingTables[i] = new Dictionary<int, RankingData>();
		}

		// default값 넣기
		_VideoAdsOrder = new int[20];
		_InterstitialAdsOrder = new int[20];
		// The default order for both lists runs from 0 to 19; any stored order below replaces it,
		// and its length may differ.
		for( int i=0; i<20; ++i )
		{
			_VideoAdsOrder[i] = i;
			_InterstitialAdsOrder[i] = i;
		}

		string strKey = string.Empty;
		int Count = 0;
		_Key = PlayerPrefs.GetString( "usky" );

		// A missing count key reads as 0, so no entries are loaded.
		Count = PlayerPrefs.GetInt( "tptrt_n" );
		for( int i=0; i<Count; ++i )
		{
			strKey = string.Concat( "tptrt_", i.ToString() );
			_ThirtyRankingTables[(int)eRankingType.Top].Add( i, PlayerPrefs.GetInt( strKey ) );
		}

		Count = PlayerPrefs.GetInt( "tttrt_n" );
		for( int i=0; i<Count; ++i )
		{
			strKey = string.Concat( "tttrt_", i.ToString() );
			_ThirtyRankingTables[(int)eRankingType.Total].Add( i, PlayerPrefs.GetInt( strKey ) );
		}

		Count = PlayerPrefs.GetInt( "tprt_n" );
		for( int i=0; i<Count; ++i )
		{
			RankingData rankingData = new RankingData();
			strKey = string.Concat( "tprt_p_", i.ToString() );
			rankingData._Percent = PlayerPrefs.GetFloat( strKey );
			strKey = string.Concat( "tprt_s_", i.ToString() );
			rankingData._Score = PlayerPrefs.GetInt( strKey );
			_RankingTables[(int)eRankingType.Top].Add( i, rankingData );
		}

		Count = PlayerPrefs.GetInt( "ttrt_n" );
		for( int i=0; i<Count; ++i )
		{
			RankingData rankingData = new RankingData();
			strKey = string.Concat( "ttrt_p_", i.ToString() );
			rankingData._Percent = PlayerPrefs.GetFloat( strKey );
			strKey = string.Concat( "ttrt_s_", i.ToString() );
			rankingData._Score = PlayerPrefs.GetInt( strKey );
			_RankingTables[(int)eRankingType.Total].Add( i, rankingData );
		}

		if( PlayerPrefs.HasKey( "VdoAdsOrder" ) )
		{
			string strTempAds = PlayerPrefs.GetString( "VdoAdsOrder" );
			// Example: a stored "3,0,1" becomes {3, 0, 1}; the list length follows the number of
			// comma-separated parts.
			string[] strAdsOrders = strTempAds.Split( ',' );
			_VideoAdsOrder = new int[strAdsOrders.Length];
			for( int i=0; i<strAdsOrders.Length; ++i )
			{
				_VideoAdsOrder[i] = Helper.ConvertStringToInt( strAdsOrders[i] );
			}
		}

		if( PlayerPrefs.HasKey( "IntersAdsOrder" ) )
		{
			string strTempAds = PlayerPrefs.GetString( "IntersAdsOrder" );
			string[] strAdsOrders = strTempAds.Split( ',' );
			_InterstitialAdsOrder = new int[strAdsOrders.Length];
			for( int i=0; i<strAdsOrders.Length; ++i )
			{
				_InterstitialAdsOrder[i] = Helper.ConvertStringToInt( strAdsOrders[i] );
			}
		}

		// If the key exists, the flag is set from it, with nonzero meaning true; otherwise the
		// current flag value is written as the stored default.
		if( PlayerPrefs.HasKey( "IsShowSoulTaker" ) )
		{
			_showSoulTaker = ( 0 != PlayerPrefs.GetInt( "IsShowSoulTaker" ) );
		}
		else if( _showSoulTaker )
		{
			PlayerPrefs.SetInt( "IsShowSoulTaker", 1 );
		}
		else
		{
			PlayerPrefs.SetInt( "IsShowSoulTaker", 0 );
		}

		int Year = 2000;
		int Month = 1;
		int Day = 1;
		if( PlayerPrefs.HasKey( "SvCD_Year" ) )
		{
			Year = PlayerPrefs.GetInt( "SvCD_Year" );
		}
		if( PlayerPrefs.HasKey( "SvCD_Month" ) )
		{
			Month = PlayerPrefs.GetInt( "SvCD_Month" );
		}
		if( PlayerPrefs.HasKey( "SvCD_Day" ) )
		{
			Day = PlayerPrefs.GetInt( "SvCD_Day" );
		}
		// Missing parts keep their defaults; the DateTime constructor throws
		// ArgumentOutOfRangeException when the stored parts do not form a real date, such as month
		// 13.
		_ServerCallDate = new System.DateTime( Year, Month, Day );
	}
	
	/// <summary>
	/// Writes each table with fresh indexes from 0 in dictionary enumeration order, ignoring the
	/// dictionary keys. It then writes the ad orders, flag and date, and flushes.
	/// </summary>
	public void Save()
	{
		string strKey = string.Empty;
		PlayerPrefs.SetString( "usky", _Key );

		int Point = 0;
		int Time = 0;

		// 30단위 갯수 저장
		PlayerPrefs.SetInt( "tptrt_n", _ThirtyRankingTables[(int)eRankingType.Top].Count );
		foreach( var item in _ThirtyRankingTables[(int)eRankingType.Top] )
		{
			strKey = string.Concat( "tptrt_", Point.ToString() );
			PlayerPrefs.SetInt( strKey, item.Value );
			
			++Point;
		}

		Point = 0;
		PlayerPrefs.SetInt( "tttrt_n", _ThirtyRankingTables[(int)eRankingType.Total].Count );
		// Time is still 0 from its declaration, so these keys also start at index 0.
		foreach( var item in _ThirtyRankingTables[(int)eRankingType.Total] )		
		{
			// tttrt_0 : Time_Raking_Table_n
			strKey = string.Concat( "tttrt_", Time.ToString() );
			PlayerPrefs.SetInt( strKey, item.Value );

			++Time;
		}
		
		Point = 0;
		PlayerPrefs.SetInt( "tprt_n", _RankingTables[(int)eRankingType.Top].Count );
		foreach( var item in _RankingTables[(int)eRankingType.Top] )		
		{
			strKey = string.Concat( "tprt_p_", Point.ToString() );
			PlayerPrefs.SetFloat( strKey, item.Value._Percent );
			strKey = string.Concat( "tprt_s_", Point.ToString() );
			PlayerPrefs.SetInt( strKey, item.Value._Score );

			++Point;
		}

		Time = 0;
		PlayerPrefs.SetInt( "ttrt_n", _RankingTables[(int)eRankingType.Total].Count );
		foreach( var item in _RankingTables[(int)eRankingType.Total] )		
		{
			strKey = string.Concat( "ttrt_p_", Time.ToString() );
			PlayerPrefs.SetFloat( strKey, item.Value._Percent );
			strKey = string.Concat( "ttrt_s_", Time.ToString() );
			PlayerPrefs.SetInt( strKey, item.Value._Score );

			++Time;
		}

		// 광고 순서 넣는다.
		string strTempAds = string.Empty;
		// Builds the comma list with no trailing comma; {2, 0, 1} is written as "2,0,1".
		for( int i=0; i<_VideoAdsOrder.Length; ++i )
		{
			strTempAds += _VideoAdsOrder[i].ToString();
			if( _VideoAdsOrder.Length -1 != i )
			{
				strTempAds += ",";
			}
		}

		PlayerPrefs.SetString( "VdoAdsOrder", strTempAds );

		strTempAds = string.Empty;
		for( int i=0; i<_InterstitialAdsOrder.Length; ++i )
		{
			strTempAds += _InterstitialAdsOrder[i].ToString();
			if( _InterstitialAdsOrder.Length -1 != i )
			{
				strTempAds += ",";
			}
		}

        if (_showSoulTaker)
            PlayerPrefs.SetInt("IsShowSoulTaker", 1);
        else
            PlayerPrefs.SetInt("IsShowSoulTaker", 0);

        PlayerPrefs.SetString("IntersAdsOrder", strTempAds);

		// The date is stored as three ints, so any time of day is dropped.
		PlayerPrefs.SetInt( "SvCD_Year", _ServerCallDate.Year );
		PlayerPrefs.SetInt( "SvCD_Month", _ServerCallDate.Month );
		PlayerPrefs.SetInt( "SvCD_Day", _ServerCallDate.Day );
		PlayerPrefs.Save();
	}
}
