/*
 * Handles rewarded video ads through the Java object. The native side reports an integer ready
 * mask, where 0 means no ad can be shown, and that mask is passed back when showing. A timer asks
 * for a fresh mask when OnDone_Timer fires, and it is paused while an ad plays. Completion pays
 * out according to GameInfo._isIngameAds: 2 grants two shields, 1 continues the current game. The
 * start and end callbacks pause and resume the game the same way InterstitialAdsManager does, on
 * the same global flags.
 */
using UnityEngine;

public class VideoAdsManager : MonoBehaviour
{
    public delegate void UPDATEMASK_DELEGATE(bool IsShowVideoAds);

    private int      	_Mask               = 0;
    private bool        _IsSoundOn          = false;
    private Transformer_Scalar  _Timer      = new Transformer_Scalar(0.0f);

    /// <summary>
    /// Assigned with = in UpdateVideoAdReadyMask, so only the most recent callback receives the
    /// next mask report.
    /// </summary>
    public event UPDATEMASK_DELEGATE _Update_Complete;

    #region methods
    void Start()
    {
        TransformerEvent_Scalar temp = null;

        temp = new TransformerEvent_Scalar(1.0f, 0.0f);
        _Timer.AddEvent(temp);
        // Start does not call OnPlay; the completion and cancel handlers call OnStop then OnPlay.
        _Timer.SetCallback(null, OnDone_Timer);
    }

    void Update()
    {
        _Timer.Update(Time.deltaTime);
    }

	public void UpdateVideoAdReadyMask(UPDATEMASK_DELEGATE callback)
	{
        _Update_Complete = callback;
        // Resetting to 0 makes IsShowVideoAds false until the native reply arrives.
        _Mask = 0;

		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null &&
			AppInstance.Instance._IsNetworkConnected == true)
		{
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("updateVideoAdReadyMask");
		}
	}
	
	public bool ShowVideoAds()
	{
        string message = string.Empty;

        if (Application.platform == RuntimePlatform.Android &&
            AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
        {
            if (AppInstance.Instance._IsNetworkConnected == true)
            {
                if (_Mask != 0)
                {
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("showVideoAds", _Mask);
                    // Pausing stops mask refreshes during playback; completion or cancel restarts
                    // the timer.
                    _Timer.OnPause();
                    return true;
                }
                else
                {
                    message = " NO ADS. Please Wait. ";

                    GUI_NotifyMessage script = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Nothing Video", eGUIPanel_Multi.NotifyMessage);
                    script.Initialize("Nothing Video", message, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);

                    // Asks again with the same callback so the next native reply updates _Mask.
                    UpdateVideoAdReadyMask(_Update_Complete);
                }
            }
            else
            {
                message = " Offline Error! \n Please check your mobile network \n settings and try again ";

                GUI_NotifyMessage script = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Internet Disconnect", eGUIPanel_Multi.NotifyMessage);
                script.Initialize("Internet Disconnect", message, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
            }
        }

        return false;
	}
	
    /// <summary>
    /// Skips the network and mask checks that ShowVideoAds makes, and does nothing when the
    /// argument is false.
    /// </summary>
    public void OnShowVideoAds(bool IsShowVideoAds)
	{
        if (Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
		{
            if (IsShowVideoAds == true)
            {
			    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("showVideoAds", _Mask);
            }
		}
	}

    public bool IsShowVideoAds()
    {
        if (_Mask == 0)
        {
            return false;
        }

        return true;
    }
		
	private void NativeVideoAdReadyMask(string Mask)
	{
        _Mask = Helper.ConvertStringToInt(Mask);

        if (_Update_Complete != null)
        {
            // The callback gets true for any non-zero mask and false when the string converts to
            // 0.
            _Update_Complete(_Mask == 0 ? false : true);
        }
	}

	private void NativeVideoAdsComplete(string Flatform)
	{		
		_Timer.OnStop();
		_Timer.OnPlay();

        // Any other _isIngameAds value only restarts the timer.
        if (GameInfo._isIngameAds == 2)
        {
            NGUI_Helper.PlusShieldCount(2, "Thanks !!", true);
        }
        else if (GameInfo._isIngameAds == 1)
        {
            continueInGame();
        }
	}

    private void continueInGame()
    {
        GameInfo._AdsContinue = true;
        // A continue always restarts the strike count at 0 and shows that on the InGame panel.
        GameInfo._continueStrikeCnt = 0;
        AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Continue);
        AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.GameOver);
        
        GUI_InGame InGameScript = AppInstance.Instance._GUI_Manager.Attach<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
        InGameScript.SetStrikeCnt(GameInfo._continueStrikeCnt);
        
        GameEvent_Continue_Meteo meteo = new GameEvent_Continue_Meteo();
        AppInstance.Instance._GameEventManager.AddGameEvent(meteo);
        
        GameInfo._DrameTor_Continue_Count++;

        // Logs the current wave under the single "Data" parameter.
        AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_InGame_Continue_WaveNumber, GameInfo._CurrWave);

        Character_Trap trap = AppInstance.Instance._CharacterManager.GetCharacter_Trap();
        if (trap != null)
        {
            // The trap's action pattern must be an Action_Pattern_Trap or this cast throws; the
            // next check covers only null. An open trap is closed on continue.
            Action_Pattern_Trap Action_Temp =(Action_Pattern_Trap)trap.GetAction_Pattern();
            if (Action_Temp != null)
            {
                if (Action_Temp.GetActionPatternType() == eActionPatternType.eActionPattern_Trap_Open)
                    Action_Temp.OnAnimPlay_Close();
            }
        }
        
        if (GameInfo._IsGameOver == true)
        {
            GameInfo._IsGameOver = false;
        }
    }

	private void NativeVideoAdsCancel(string Flatform)
	{
		_Timer.OnStop();
		_Timer.OnPlay();

        // Cancel leaves the game state alone and only restarts the Continue panel's countdown if
        // that panel exists.
        GUI_Continue script = AppInstance.Instance._GUI_Manager.GetScript<GUI_Continue>(eGUIPanel_OnlyOne.Continue);
        if (script != null)
        {
            script.ResetTimer_Continue();
        }
	}

    private void OnDone_Timer(TransformerEvent eventValue)
    {
		// Each timer completion requests a mask with a no-op callback, which replaces whatever
		// callback was given before.
		UpdateVideoAdReadyMask(OnDone_EmptyUpdateAdReadMask);
    }
	
	private void OnDone_EmptyUpdateAdReadMask(bool IsShowVideoAds)
	{
	}
		
	private void NativeVideoStart(string str)
	{		
		// Records the sound state so NativeVideoEnd restores sound only if it was on.
		_IsSoundOn 			= AppInstance.Instance._GameData.IsSoundOn();
		if(_IsSoundOn == true)
		{
			AppInstance.Instance._GameData.SetSoundOn(false);
		}
		
		GameInfo._IsInGamePause		= true;
		Time.timeScale				= 0.0f; 	
		GameInfo._IsNGUIClickActive = false;

        AppInstance.Instance._GUI_Manager._IsChartBoostBackButtonBlock = true;
	}

	private void NativeVideoEnd(string str)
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
