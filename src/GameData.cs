/*
 * Holds the player's local progress and settings and persists them through PlayerPrefs under short
 * keys. The constructor reads each value with a default and detects a first run by the absence of
 * InitUser. It ends with SetSoundOn, which applies the volume and calls Save, so building a
 * GameData writes the saved values back at once. Shield changes and the sound setting save
 * immediately, while the login and try flags are kept as key presence.
 */
using UnityEngine;
using System.Text;

public class GameData 
{
	/// <summary>
	/// Two slots each; the constructor and Save read and write index 0 and 1 under separate keys.
	/// </summary>
	public int[]							_InGameResult_Scores = new int[2];
	public int								_InGameResult_CurrScore = 0;
	
	// 임시 하드코딩
	public int[]							_PrevRank = new int[2];
	public float[]							_PrevPercent = new float[2];
	public bool[]							_IsPrevPercent = new bool[2];

	/// <summary>
	/// Kept between 0 and 9999 by PlusShieldCount and MinusShieldCount.
	/// </summary>
	private int								_ShieldCount = 0;

	public int 								_RelayCount = 0;
	public int 								_InGameCount = 0;

	/// <summary>
	/// 소리 조절
	/// </summary>
	private bool							_IsSoundOn = true;

	/// <summary>
	/// 페이스북 로그인 확인하는 플레그
	/// </summary>
	private bool							_IsFaceBookLogin = false;
	private bool							_IsTwitterLogin = false;

	private bool							_IsTryInGame = false;
	/// <summary>
	/// Defaults before reading prefs for both slots: rank 30, percent 100, and statistics present.
	/// </summary>
	public GameData()
	{
		for( int i=0; i<2; ++i )
		{ 
			// 등수
			_PrevRank[i] = 30;
			// 퍼센트
			_PrevPercent[i] = 100;
			// 통계가 있냐?
			_IsPrevPercent[i] = true;
		}

		// 사운드 탄다.
		if( PlayerPrefs.HasKey( "sud" ) )
		{
			string bSoundOn = PlayerPrefs.GetString( "sud" );
			// Compares with "True" because Save writes bool.ToString(); any other stored text
			// turns sound off.
			if( "True" == bSoundOn )
			{
				_IsSoundOn = true;
			}
			else
			{
				_IsSoundOn = false;
			}
        }
		
		_InGameResult_Scores[0] = PlayerPrefs.GetInt("igrtps" );
		_InGameResult_Scores[1] = PlayerPrefs.GetInt("igrtts" );

		_RelayCount = PlayerPrefs.GetInt("rlycot");
		_InGameCount = PlayerPrefs.GetInt("igcot");

		// 잔액 갯수 읽어들이기
		if( PlayerPrefs.HasKey("InitUser") )
		{
			string strInitUser = PlayerPrefs.GetString("InitUser");
			// The shield balance is read only when InitUser exists. On a first run it stays 0, the
			// marker is written, and the Android shortcut call is made if the Java object is
			// available.
			_ShieldCount = PlayerPrefs.GetInt("sldc");
		}
		else
		{
			PlayerPrefs.SetString("InitUser", "Y");
			if( null != AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject )
			{
				AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call( "addShortcutIcon" );
			}
		}

		// 임시 하드코딩
		string strKey = string.Empty;
		for( int i=0; i<2; ++i )
		{ 
			// 등수
			strKey = string.Concat( "prvrk", i.ToString() );
			if( PlayerPrefs.HasKey( strKey ) )
			{
				_PrevRank[i] = PlayerPrefs.GetInt(strKey);
			}
			
			// 퍼센트
			strKey = string.Concat( "prvpct", i.ToString() );
			if( PlayerPrefs.HasKey( strKey ) )
			{
				_PrevPercent[i] = PlayerPrefs.GetFloat(strKey);
			}
			
			// 통계 없음
			strKey = string.Concat( "prvispct", i.ToString() );
			if( PlayerPrefs.HasKey( strKey ) )
			{
				int tempIsPercent = PlayerPrefs.GetInt(strKey);
				// Only 0 and 1 are recognised; any other stored value keeps the default true.
				if( 0 == tempIsPercent )
				{
					_IsPrevPercent[i] = false;
				}
				else if( 1 == tempIsPercent )
				{
					_IsPrevPercent[i] = true;
				}
			}		
		}	
		// Login and try flags depend only on whether the key exists; the stored "Y" is never read.
		if( PlayerPrefs.HasKey("ifblg") )
		{
			_IsFaceBookLogin = true;
		}


		if( PlayerPrefs.HasKey("itwlg") )
		{
			_IsTwitterLogin = true;
		}
        if (PlayerPrefs.HasKey("ityig"))
        {
            _IsTryInGame = true;
        }
		SetSoundOn( _IsSoundOn );
	}

	/// <summary>
	/// Writes every value except the login and try flags, then flushes with PlayerPrefs.Save.
	/// </summary>
	public void Save()
	{
		// bool타입의 값 입력
		PlayerPrefs.SetString( "sud", _IsSoundOn.ToString() );
		
		PlayerPrefs.SetInt("igrtps", _InGameResult_Scores[0] );
		PlayerPrefs.SetInt("igrtts", _InGameResult_Scores[1] );

		PlayerPrefs.SetInt("rlycot", _RelayCount );
		PlayerPrefs.SetInt("igcot", _InGameCount );

		// 잔액입력
		PlayerPrefs.SetInt("sldc", _ShieldCount);


		string strKey = string.Empty;
		for( int i=0; i<2; ++i )
		{ 
			// 등수
			strKey = string.Concat( "prvrk", i.ToString() );
			PlayerPrefs.SetInt( strKey, _PrevRank[i] );
			
			// 퍼센트
			strKey = string.Concat( "prvpct", i.ToString() );
			PlayerPrefs.SetFloat( strKey, _PrevPercent[i] );
			
			// 통계 없음
			strKey = string.Concat( "prvispct", i.ToString() );
			if( false == _IsPrevPercent[i] )
			{
				PlayerPrefs.SetInt( strKey, 0 );
			}
			else
			{
				PlayerPrefs.SetInt( strKey, 1 );
			}
		}

		PlayerPrefs.Save();
	}
	
	public void SetSoundOn( bool IsSoundOn )
	{
		_IsSoundOn = IsSoundOn;
		
		if( null != AppInstance.Instance._SoundPlayer )
		{
            AppInstance.Instance._SoundPlayer.SetVolume(_IsSoundOn ? 1 : 0);
		}

		Save();
	}

	public bool IsSoundOn()
	{
		return _IsSoundOn;
	}

	public void PlusShieldCount( int Count )
	{
		_ShieldCount += Count;

		// Example: 9995 plus 10 gives 10005, which is clamped to 9999 and then saved.
		if( 9999 < _ShieldCount )
		{
			_ShieldCount = 9999;
		}
		Save();
	}

	public void MinusShieldCount( int Count )
	{
		_ShieldCount -= Count;
		// Example: 2 minus 3 gives -1, which is clamped to 0.
		if( 0 > _ShieldCount )
		{
			_ShieldCount = 0;
		}

		Save();
	}

	public int GetShieldCount()
	{
		return _ShieldCount;
	}

	/// <summary>
	/// Writes the key without calling PlayerPrefs.Save; the next Save call flushes it.
	/// </summary>
	public void SetFaceBookLogin()
	{
		_IsFaceBookLogin = true;
		PlayerPrefs.SetString("ifblg", "Y");
	}

	public void SetTwitterLogin()
	{
		_IsTwitterLogin = true;
		PlayerPrefs.SetString("itwlg", "Y");
	}

	public bool IsFaceBookLogin()
	{
		return _IsFaceBookLogin;
	}

	public bool IsTwitterLogin()
	{
		return _IsTwitterLogin;
	}

	public void SetTryInGame()
	{
		_IsTryInGame = true;
		PlayerPrefs.SetString("ityig", "Y");
	}

	public bool IsTryInGame()
	{
		return _IsTryInGame;
	}
}
