using UnityEngine;

public class GUI_Menu : MonoBehaviour {

    GameObject _GameObject_Sound_On;
    GameObject _GameObject_Sound_Off;
    UISpriteNumber _UISpriteNumber_Shield;

    GameObject _soulTakerBannerBtn;
    TweenRotation _bannerRot;
    bool _flipImg;
    float _flipTimer = 0.0f;


	private bool _IsInitScene = true;

    void Awake()
    {
        AppInstance.Instance._VideoAdsManager.UpdateVideoAdReadyMask(OnShowVideoAds);

		_GameObject_Sound_On = Helper.FindChildGameObject (this.gameObject, "Button_Sound_On");
		_GameObject_Sound_Off = Helper.FindChildGameObject (this.gameObject, "Button_Sound_Off");

        if (AppInstance.Instance._GameData.IsSoundOn())
        {
            _GameObject_Sound_On.SetActive(true);
            _GameObject_Sound_Off.SetActive(false);
        }
        else
        {
            _GameObject_Sound_On.SetActive(false);
            _GameObject_Sound_Off.SetActive(true);
        }

        GameObject rSpriteNumber = Helper.FindChildGameObject(gameObject, "Number_Shield");
        _UISpriteNumber_Shield = rSpriteNumber.GetComponent<UISpriteNumber>();
        _UISpriteNumber_Shield.number = AppInstance.Instance._GameData.GetShieldCount();

        NGUI_Helper.SetCallback_UIButton(this.gameObject, "Button_Sound_On", this, "OnButtonClick_Sound");
        NGUI_Helper.SetCallback_UIButton(this.gameObject, "Button_Sound_Off", this, "OnButtonClick_Sound");
        // 도움말
        NGUI_Helper.SetCallback_UIButton(this.gameObject, "Button_Help", this, "OnButtonClick_Help");

        // 랭킹
        NGUI_Helper.SetCallback_UIButton(this.gameObject, "Button_Rank", this, "OnButtonClick_Rank");

        // 해보자
        NGUI_Helper.SetCallback_UIButton(this.gameObject, "Button_Play", this, "OnButtonClick_Play");

        // 쉴드 획득
        NGUI_Helper.SetCallback_UIButton(this.gameObject, "Button_Shield_Get", this, "OnButtonClick_Shield_Get");

        NGUI_Helper.SetCallback_UIButton( this.gameObject, "Button_Achieve", this, "OnButtonClick_Achieve" );

        // banner
        _soulTakerBannerBtn = gameObject.transform.FindChild("Anchor_Bottom").transform.FindChild("Button").gameObject;
        if (null != _soulTakerBannerBtn) {
            _soulTakerBannerBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickSoulTakerBanner"));
            _bannerRot = _soulTakerBannerBtn.GetComponent<TweenRotation>();
            _bannerRot.AddOnFinished(new EventDelegate(this, "OnFlipImg"));
            _bannerRot.ResetToBeginning();
            _bannerRot.enabled = false;
            _flipImg = false;

            _soulTakerBannerBtn.SetActive( AppInstance.Instance._ServerData._showSoulTaker );
        }
    }

    void Update() {
        if (null != _bannerRot) {
            _flipTimer += Time.deltaTime;

            int timer = (int)_flipTimer;
           
            if (false == _flipImg) {
                if (true != _bannerRot.enabled && (timer % 5 == 4)) {
                    _flipTimer = 0.0f;
                    _flipImg = true;

                    _bannerRot.duration = 0.5f;
                    _bannerRot.enabled = true;
                }
            }
        }
    }

    void OnFlipImg() {
        if (null == _bannerRot) {
            return;
        }

        _flipImg = false;
        _bannerRot.enabled = false;

        _bannerRot.ResetToBeginning();

       
    }
    
    void OnClickSoulTakerBanner() {
        GameInfo.OnClickSoulTakerDownBtn();
    }

    void OnButtonClick_Sound()
    {
        bool bIsSoundOn = AppInstance.Instance._GameData.IsSoundOn();
        if (bIsSoundOn)
        {
            _GameObject_Sound_On.SetActive(false);
            _GameObject_Sound_Off.SetActive(true);
        }
        else
        { 
            _GameObject_Sound_On.SetActive(true);
            _GameObject_Sound_Off.SetActive(false);
        }

        AppInstance.Instance._GameData.SetSoundOn(!bIsSoundOn);
    }

    void OnButtonClick_Help()
    {
        AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_Help>(eGUIPanel_OnlyOne.Help);
    }

    void OnButtonClick_Rank()
    {
#if UNITY_ANDROID
        if (UnityEngine.Application.platform == RuntimePlatform.Android
            && null != AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject)
        {
            if (AppInstance.Instance._IsNetworkConnected)
            {
                // 구글 계정에 대한 로그인이 끝난 상태라면 시작한다.
                if (AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("GooglePlayGame_IsSignIn"))
                {
                    AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_Rank>(eGUIPanel_OnlyOne.Rank);
                    AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_Rank_Hit, 1);

                }
                // 로그인이 필요한 상태라면 로그인을 요청한다.
                else
                {
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_SignOut");
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_SignIn");
                }
            }
            else
            {
                string message = " Offline Error! \n Please check your mobile network \n settings and try again ";
                GUI_NotifyMessage rNotifyMessage =
                   AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Internet Disconnect", eGUIPanel_Multi.NotifyMessage);
                rNotifyMessage.Initialize("Internet Disconnect", message, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
            }
        }
#endif
    }

    void OnButtonClick_Play()
    {
        AppInstance.Instance._GameData._InGameResult_CurrScore = 0;
        GameInfo._enemyKillCount = 0;
        GameInfo._strikeCount = 0;

        DataStack_ModeInfo Info = new DataStack_ModeInfo();
        Info._eGameMode = eGameMode.eGameMode_Endless;
        AppInstance.Instance._DataStackManager.Push(Info);

        AppInstance.Instance._GUI_Manager.Attach<GUI_Loading>(eGUIPanel_OnlyOne.Loading);

        if (_IsInitScene)
        {
            AppInstance.Instance._SceneManager.ChangeScene(eSceneType.eSceneType_InGame, true);
        } 
        else
        {  
            AppInstance.Instance._SceneManager.ChangeScene(eSceneType.eSceneType_InGameAfter, true);
        }
    }

    void OnButtonClick_Shield_Get()
    {
	    if(_IsInitScene)
		{
            AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_Video_Hit_Location, eVideo_Hit_Location.Title.ToString());
		}
		else
		{
            AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_Video_Hit_Location, eVideo_Hit_Location.Result.ToString());
		}

        AppInstance.Instance._VideoAdsManager.ShowVideoAds();
		GameInfo._isIngameAds = 2;
	}
    void OnButtonClick_Achieve()
    {
        AppInstance.Instance._GooglePlayGame.ShowGooglePlayAchievement();
    }
    public void UpdateShieldCount()
    {
        _UISpriteNumber_Shield.number = AppInstance.Instance._GameData.GetShieldCount();
    }
	public void SetIsInitScene(bool IsInitScene)
	{
		_IsInitScene = IsInitScene;
	}

    public void OnShowVideoAds(bool IsShowVideoAds)
    {
    }
}
