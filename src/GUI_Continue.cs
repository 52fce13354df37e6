/*
 * Runs the continue prompt shown after a game over. Initialize reads the shield balance and shows
 * either the shield-continue button or the ad button, then starts a three-second countdown that
 * Update advances and mirrors on a slider. Spending shields resumes play on the in-game panel.
 * Letting the countdown run out, or double-clicking the hide button, swaps this panel for the
 * result and menu panels. Starting an ad pauses the countdown, and the public UpdateShieldCount
 * and ResetTimer_Continue refresh the balance display and restart the countdown.
 */
using UnityEngine;

public class GUI_Continue : MonoBehaviour
{
	/// <summary>
	/// Countdown for the prompt. It starts only in Initialize, and its completion callback closes
	/// the panel.
	/// </summary>
	private Transformer_Scalar _Timer_ContinueTime = new Transformer_Scalar(0f);

	/// <summary>
	/// Countdown length in seconds, used both for the timer event and to scale the slider.
	/// </summary>
	private float _ContinueKeepTime = 3f;

	private UISpriteNumber _UISpriteNumber_Shield_Total;

	private UISpriteNumber _UISpriteNumber_Shield_Need;

	private UISlider _Slider_Time;

	/// <summary>
	/// Shields needed to continue, set in Initialize and checked again when the continue button is
	/// clicked.
	/// </summary>
	private int _ConsumeCount;

	/// <summary>
	/// Set by the first hide click and cleared by Update after 0.4 s, so only a second click inside
	/// that window leaves the panel.
	/// </summary>
	private bool _IsHideContinue_FistClick;

	private float _HideContinue_FirstClickTime;

	private GameObject _goBtn;

	private GameObject _adsBtn;

	public void Initialize(int ConsumeCount)
	{
		this._ConsumeCount = ConsumeCount;
		GameObject gameObject = null;
		gameObject = Helper.FindChildGameObject(base.gameObject, "Number_Shield_Total");
		this._UISpriteNumber_Shield_Total = gameObject.GetComponent<UISpriteNumber>();
		gameObject = Helper.FindChildGameObject(base.gameObject, "Number_Shield_Need");
		this._UISpriteNumber_Shield_Need = gameObject.GetComponent<UISpriteNumber>();
		gameObject = Helper.FindChildGameObject(base.gameObject, "Progress_Time");
		this._Slider_Time = gameObject.GetComponent<UISlider>();
		this._UISpriteNumber_Shield_Total.number = AppInstance.Instance._GameData.GetShieldCount();
		this._UISpriteNumber_Shield_Need.number = ConsumeCount;
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_Shield_Continue", this, "OnButtonClick_Shield_Continue");
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_Shield_Get", this, "OnButtonClick_Shield_Get");
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_HideContinue", this, "OnButtonClick_HideContinue");
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_Ads_Free", this, "OnButtonClickAdsFree");
		this._adsBtn = base.gameObject.transform.FindChild("Anchor_Center").transform.FindChild("Button_Ads_Free").gameObject;
		this._goBtn = base.gameObject.transform.FindChild("Anchor_Center").transform.FindChild("Button_Shield_Continue").gameObject;
		// Both buttons start hidden, and the balance check below shows one of them. Example: 5
		// shields against a cost of 4 shows the continue button, while 3 against 4 shows the ad
		// button.
		if (null != this._adsBtn)
		{
			this._adsBtn.SetActive(false);
		}
		if (null != this._goBtn)
		{
			this._goBtn.SetActive(false);
		}
		if (AppInstance.Instance._GameData.GetShieldCount() >= ConsumeCount)
		{
			this._adsBtn.SetActive(false);
			this._goBtn.SetActive(true);
		}
		else
		{
			this._goBtn.SetActive(false);
			this._adsBtn.SetActive(true);
			// OnShowVideoAds receives the readiness result and hides the shield-get button when no
			// ad can be shown.
			AppInstance.Instance._VideoAdsManager.UpdateVideoAdReadyMask(new VideoAdsManager.UPDATEMASK_DELEGATE(this.OnShowVideoAds));
		}
		TransformerEvent_Scalar transformerEvent_Scalar = null;
		transformerEvent_Scalar = new TransformerEvent_Scalar(this._ContinueKeepTime, 0f);
		this._Timer_ContinueTime.AddEvent(transformerEvent_Scalar);
		// When the countdown completes, OnDone_Timer_Continue moves to the result screen.
		this._Timer_ContinueTime.SetCallback(null, new Transformer.OnCompleteEventDone(this.OnDone_Timer_Continue));
		this._Timer_ContinueTime.OnPlay();
	}

	private void Update()
	{
		// The slider is set only in Initialize, so this guard keeps the countdown frozen until the
		// panel has been initialized.
		if (this._Slider_Time != null)
		{
			this._Timer_ContinueTime.Update(Time.deltaTime);
			float curTime = this._Timer_ContinueTime.GetCurTime();
			// The slider reads 1 - curTime / 3, so curTime 1.5 gives 0.5 and curTime 3 gives 0.
			this._Slider_Time.value = 1f - curTime / this._ContinueKeepTime;
		}
		if (this._IsHideContinue_FistClick && Time.time - this._HideContinue_FirstClickTime > 0.4f)
		{
			this._IsHideContinue_FistClick = false;
		}
	}

	/// <summary>
	/// Turns off the ad button's collider and gives it its disabled sprite so it can't be pressed
	/// again. On Android it then plays the ad if the Java side reports a connection, and otherwise
	/// opens an offline message box.
	/// </summary>
	private void OnButtonClickAdsFree()
	{
		if (null != this._adsBtn)
		{
			UIButton component = this._adsBtn.GetComponent<UIButton>();
			BoxCollider component2 = this._adsBtn.GetComponent<BoxCollider>();
			if (null == component || null == component2)
			{
				return;
			}
			component2.enabled = false;
			component.normalSprite = component.disabledSprite;
		}
		if (Application.platform == RuntimePlatform.Android && AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
		{
			bool flag = AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("IsOnline", new object[0]);
			if (flag)
			{
				this.OnButtonClick_Shield_Get();
			}
			else
			{
				string notifyMessageData = " Offline Error! \n Please check your mobile network \n settings and try again ";
				GUI_NotifyMessage gUI_NotifyMessage = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Internet Disconnect", eGUIPanel_Multi.NotifyMessage);
				gUI_NotifyMessage.Initialize("Internet Disconnect", notifyMessageData, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
			}
		}
	}

	private void OnButtonClick_Shield_Continue()
	{
		// The balance is checked again at click time; if it has fallen below the cost, the click
		// does nothing.
		if (AppInstance.Instance._GameData.GetShieldCount() >= this._ConsumeCount)
		{
			// Resets the strike count and swaps this panel for the in-game panel showing that
			// count. It then queues the continue event, charges the shields and bumps the continue
			// counter, which GUI_GameResult later adds to the relay total.
			GameInfo._continueStrikeCnt = 0;
			AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Continue);
			GUI_InGame gUI_InGame = AppInstance.Instance._GUI_Manager.Attach<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
			gUI_InGame.SetStrikeCnt(GameInfo._continueStrikeCnt);
			GameEvent_Continue_Meteo value = new GameEvent_Continue_Meteo();
			AppInstance.Instance._GameEventManager.AddGameEvent(value);
			AppInstance.Instance._GameData.MinusShieldCount(this._ConsumeCount);
			GameInfo._DrameTor_Continue_Count++;
			AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_InGame_Continue_WaveNumber, GameInfo._CurrWave);
			Character_Trap character_Trap = AppInstance.Instance._CharacterManager.GetCharacter_Trap();
			// A trap still in its open pattern is closed so play resumes with it shut.
			if (character_Trap != null)
			{
				Action_Pattern_Trap action_Pattern_Trap = (Action_Pattern_Trap)character_Trap.GetAction_Pattern();
				if (action_Pattern_Trap != null && action_Pattern_Trap.GetActionPatternType() == eActionPatternType.eActionPattern_Trap_Open)
				{
					action_Pattern_Trap.OnAnimPlay_Close();
				}
			}
			// Clears the game-over flag that GUI_GameOver set, since play goes on.
			if (GameInfo._IsGameOver)
			{
				GameInfo._IsGameOver = false;
			}
		}
	}

	private void OnButtonClick_Shield_Get()
	{
		// Marks the ad as started from inside a game before asking the manager to play it.
		GameInfo._isIngameAds = 1;
		AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_Video_Hit_Location, eVideo_Hit_Location.Continue.ToString());
		// The countdown pauses only when ShowVideoAds returns true; ResetTimer_Continue later
		// stops it and plays it again.
		if (AppInstance.Instance._VideoAdsManager.ShowVideoAds())
		{
			this._Timer_ContinueTime.OnPause();
		}
	}

	public void UpdateShieldCount()
	{
		this._UISpriteNumber_Shield_Total.number = AppInstance.Instance._GameData.GetShieldCount();
	}

	public void ResetTimer_Continue()
	{
		this._Timer_ContinueTime.OnStop();
		this._Timer_ContinueTime.OnPlay();
	}

	private void OnButtonClick_HideContinue()
	{
		// The first click only arms the 0.4 s double-click window that Update expires.
		if (!this._IsHideContinue_FistClick)
		{
			this._HideContinue_FirstClickTime = Time.time;
			this._IsHideContinue_FistClick = true;
		}
		else
		{
			this._Timer_ContinueTime.OnStop();
			AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Continue);
			AppInstance.Instance._GUI_Manager.Attach<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult);
			AppInstance.Instance._GUI_Manager.Attach<GUI_Menu>(eGUIPanel_OnlyOne.Menu).SetIsInitScene(false);
		}
	}

	/// <summary>
	/// Same panel swap as a confirmed hide click, reached when the countdown completes.
	/// </summary>
	private void OnDone_Timer_Continue(TransformerEvent eventValue)
	{
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Continue);
		AppInstance.Instance._GUI_Manager.Attach<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult);
		AppInstance.Instance._GUI_Manager.Attach<GUI_Menu>(eGUIPanel_OnlyOne.Menu).SetIsInitScene(false);
	}

	public void OnShowVideoAds(bool IsShowVideoAds)
	{
		if (!IsShowVideoAds)
		{
			GameObject gameObject = Helper.FindChildGameObject(base.gameObject, "Button_Shield_Get");
			gameObject.SetActive(false);
		}
	}
}
