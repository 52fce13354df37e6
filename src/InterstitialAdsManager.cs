/*
 * Decides when to show full-screen ads after game results and pauses the game while the native ad
 * is up. The first normal result always shows an ad. Later results show one only after the timer
 * has fired OnDone_Timer and set _IsShow, and each shown ad restarts that timer. High-score
 * results alternate between showing and skipping. While an ad runs, Time.timeScale is 0, so the
 * deltaTime-fed timer does not advance.
 */
using UnityEngine;

public class InterstitialAdsManager : MonoBehaviour
{
    private bool			_IsShow 			= false;
    private bool			_IsSoundOn			= false;
	private Transformer_Scalar	_Timer = new Transformer_Scalar(0.0f);
	private bool			_IsFirstGame		= true;
    private bool            _IsShowBest         = true;
	#region methods
	void Start()
	{
		TransformerEvent_Scalar temp = null;
		
		temp = new TransformerEvent_Scalar(300.0f, 0.0f);
		_Timer.AddEvent(temp);
		// OnDone_Timer is the registered callback; it only sets _IsShow. Start does not call
		// OnPlay; OnGameResult and OnGameResult_byHighScore call OnStop then OnPlay after each
		// shown ad.
		_Timer.SetCallback(null, OnDone_Timer);
	}
	
	void Update()
	{
		_Timer.Update(Time.deltaTime);
	}

	private void OnDone_Timer(TransformerEvent eventValue)
	{
		_IsShow = true;
	}
	
	public void OnGameResult()
	{
		if(_IsFirstGame == true)
		{
			ShowInterstitialAds();
			
			_Timer.OnStop();
			_Timer.OnPlay();
			
			_IsFirstGame = false;
		}
		else
		{
			if(_IsShow == true)
			{
				ShowInterstitialAds();
				
				_Timer.OnStop();
				_Timer.OnPlay();
				
				_IsShow = false;
			}
		}	
	}

    public void OnGameResult_byHighScore()
    {
        if (_IsShowBest == true)
        {
            ShowInterstitialAds();

            _Timer.OnStop();
            _Timer.OnPlay();

            // Clears _IsShow so the next normal result waits for the restarted timer.
            _IsShow = false;
        }

        // Alternates every call: calls 1, 3, 5 show an ad, calls 2 and 4 do not.
        _IsShowBest = !_IsShowBest;
    }
	
	public void Show_ForLogoScene()
	{
		ShowInterstitialAds();
	}
	
	public void UpdateInterstitialAdReadyMask()
	{
		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null &&
			AppInstance.Instance._IsNetworkConnected == true)
		{
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("updateInterstitialAdReadyMask");
		}
	}
	
	public void ShowInterstitialAds()
	{
		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null &&
			AppInstance.Instance._IsNetworkConnected == true)
		{
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("showInterstitialAds");
		}
	}
	
	public void OnDone_Show(string str)
	{
	}
		
	private void NativeInterstitialStart(string str)
	{
		// Remembers whether sound was on, so NativeInterstitialEnd turns it back on only in that
		// case.
		_IsSoundOn 				= AppInstance.Instance._GameData.IsSoundOn();
		if(_IsSoundOn == true)
		{
			AppInstance.Instance._GameData.SetSoundOn(false);
		}
		
		GameInfo._IsInGamePause		= true;
		// Freezes scaled time, which also stops the Time.deltaTime-driven timers here and in
		// VideoAdsManager.
		Time.timeScale				= 0.0f; 	
		GameInfo._IsNGUIClickActive = false;

        AppInstance.Instance._GUI_Manager._IsChartBoostBackButtonBlock = true;
	}
	
	private void NativeInterstitialEnd(string str)
	{
		if(_IsSoundOn == true)
		{
			AppInstance.Instance._GameData.SetSoundOn(true);
		}
		
		GameInfo._IsInGamePause 	= false;
		Time.timeScale				= 1.0f; 
		GameInfo._IsNGUIClickActive = true;

        AppInstance.Instance._GUI_Manager._IsChartBoostBackButtonBlock = false;
	}
	#endregion	
}
