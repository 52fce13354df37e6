/*
 * Builds the end-of-round result screen. Awake wires the share buttons and pops the round result
 * once. It then updates the best and total scores, fills the kill numbers, counts relays and
 * games, checks achievements and saves. Update blinks the current score. The share page is shown
 * only on a new best score.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUI_GameResult : MonoBehaviour
{
	/// <summary>
	/// Share page; its buttons are wired in Awake, and their handlers read the popped result.
	/// </summary>
	private GameObject _showOffPage;

	/// <summary>
	/// Result popped in Awake; null when there was none to pop.
	/// </summary>
	private DataStack_InGameResult _InGameResult;

	/// <summary>
	/// Score label that Update blinks; stays null without a result, which stops the blinking.
	/// </summary>
	private GameObject _currentScore;

	private void Awake()
	{
		this._showOffPage = base.gameObject.transform.FindChild("Anchor_Center").transform.FindChild("ShowOff").gameObject;
		GameObject gameObject = this._showOffPage.transform.FindChild("Exit_Image Button").gameObject;
		if (null != gameObject)
		{
			gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onClickedExit"));
		}
		GameObject gameObject2 = this._showOffPage.transform.FindChild("FaceBook_Image Button").gameObject;
		if (null != gameObject2)
		{
			UISprite component = gameObject2.GetComponent<UISprite>();
			if (null != component)
			{
				component.spriteName = "Btn_Facebook_Nor";
			}
			BoxCollider component2 = gameObject2.GetComponent<BoxCollider>();
			component2.enabled = true;
			gameObject2.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onClickedFaceBook"));
		}
		GameObject gameObject3 = this._showOffPage.transform.FindChild("Google_Image Button").gameObject;
		if (null != gameObject3)
		{
			gameObject3.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onClickedGoogle"));
		}
		GameObject gameObject4 = this._showOffPage.transform.FindChild("Twitter_Image Button").gameObject;
		if (null != gameObject4)
		{
			gameObject4.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onClickedTwitter"));
		}
		// The round result is popped once, so a second instance gets nothing and skips the score
		// update and the achievement checks, and hides the share page.
		this._InGameResult = AppInstance.Instance._DataStackManager.Pop<DataStack_InGameResult>();
		this.setOnEnableBtn();
		if (this._InGameResult != null)
		{
			// Index 1 holds the running total of all scores and index 0 the best single score.
			AppInstance.Instance._GameData._InGameResult_Scores[1] += this._InGameResult._Score;
			if (AppInstance.Instance._GameData._InGameResult_Scores[0] < this._InGameResult._Score)
			{
				AppInstance.Instance._GameData._InGameResult_Scores[0] = this._InGameResult._Score;
				AppInstance.Instance._InterstitialAdsManager.OnGameResult_byHighScore();
				this._showOffPage.SetActive(true);
			}
			else
			{
				GameObject gameObject5 = Helper.FindChildGameObject(base.gameObject, "BestMark");
				gameObject5.SetActive(false);
				AppInstance.Instance._InterstitialAdsManager.OnGameResult();
				this._showOffPage.SetActive(false);
			}
			GameObject gameObject6 = null;
			UISpriteNumber uISpriteNumber = null;
			gameObject6 = Helper.FindChildGameObject(base.gameObject, "Number_CurrKill");
			uISpriteNumber = gameObject6.GetComponent<UISpriteNumber>();
			uISpriteNumber.number = GameInfo._enemyKillCount;
			gameObject6 = Helper.FindChildGameObject(base.gameObject, "Number_TopKill");
			uISpriteNumber = gameObject6.GetComponent<UISpriteNumber>();
			uISpriteNumber.number = this._InGameResult._Score;
			this._currentScore = gameObject6;
			gameObject6 = Helper.FindChildGameObject(base.gameObject, "Number_TotalKill");
			uISpriteNumber = gameObject6.GetComponent<UISpriteNumber>();
			// Shows score minus kills: a score of 500 with 120 kills displays 380.
			uISpriteNumber.number = this._InGameResult._Score - GameInfo._enemyKillCount;
			// Continues from this round are added to the lifetime relay count that the Relay
			// achievement reads.
			AppInstance.Instance._GameData._RelayCount += GameInfo._DrameTor_Continue_Count;
			AppInstance.Instance._GameData._InGameCount++;
		}
		else
		{
			this._showOffPage.SetActive(false);
		}
		AppInstance.Instance._Flurry_Log.Log_Timer_End(eFlurryData.New01_InGame_Play_Time);
		AppInstance.Instance._DebugScreen.SetInGameEnd();
		AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_InGame_GameOver_WaveNumber, GameInfo._CurrWave);
		if (GameInfo._DrameTor_Continue_Count != 0)
		{
			AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_InGame_DrameTor_Continue_Count, GameInfo._DrameTor_Continue_Count);
		}
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.InGame);
		// Achievements are checked before Save so rewards and _IsAchieve flags are written in the
		// same save; without a round result there is nothing new to check.
		if (this._InGameResult != null)
		{
			this.CheckGoogleAchievement();
		}
		AppInstance.Instance._GameData.Save();
		AppInstance.Instance._GameData.SetTryInGame();
	}

	public void Update()
	{
		if (null == this._currentScore)
		{
			return;
		}
		// Time.time * 3 steps every third of a second, and mod 4 makes a 4-step cycle. The label
		// hides on step 3, so at t = 1.0 (step 3) it is hidden and at t = 1.4 (step 4 → 0) it is
		// shown.
		if ((int)(Time.time * 3f) % 4 >= 3)
		{
			this._currentScore.SetActive(false);
		}
		else
		{
			this._currentScore.SetActive(true);
		}
	}

	private void CheckGoogleAchievement()
	{
		ExcelData_Achieve excelData = ExcelDataManager.Instance.GetExcelData<ExcelData_Achieve>();
		List<ExcelData_AchieveInfo> list = excelData.FindAchieveInfoList_byType(eAchievementType.FirstGame);
		// FirstGame unlocks only when the table has exactly one such entry that isn't yet achieved
		// and the unlock call returns true.
		if (list.Count == 1 && !list[0]._IsAchieve && AppInstance.Instance._GooglePlayGame.UnlockAchievement(list[0]._ID))
		{
			NGUI_Helper.PlusShieldCount(list[0]._Reward, list[0]._Message, true);
			list[0]._IsAchieve = true;
		}
		List<ExcelData_AchieveInfo> scoreList = excelData.FindAchieveInfoList_byType(eAchievementType.KPScore);
		// These checks read _InGameResult; Awake calls this only when a result was popped.
		this.CheckGoogleAchievement(scoreList, this._InGameResult._Score);
		List<ExcelData_AchieveInfo> scoreList2 = excelData.FindAchieveInfoList_byType(eAchievementType.TotalScore);
		int checkValue = AppInstance.Instance._GameData._InGameResult_Scores[1];
		this.CheckGoogleAchievement(scoreList2, checkValue);
		if (GameInfo._DrameTor_Continue_Count == 0)
		{
			List<ExcelData_AchieveInfo> scoreList3 = excelData.FindAchieveInfoList_byType(eAchievementType.KPScore_Norelay);
			this.CheckGoogleAchievement(scoreList3, this._InGameResult._Score);
		}
		List<ExcelData_AchieveInfo> scoreList4 = excelData.FindAchieveInfoList_byType(eAchievementType.Wave);
		this.CheckGoogleAchievement(scoreList4, this._InGameResult._WaveNumber);
		List<ExcelData_AchieveInfo> scoreList5 = excelData.FindAchieveInfoList_byType(eAchievementType.Relay);
		this.CheckGoogleAchievement(scoreList5, AppInstance.Instance._GameData._RelayCount);
		List<ExcelData_AchieveInfo> scoreList6 = excelData.FindAchieveInfoList_byType(eAchievementType.GameCount);
		this.CheckGoogleAchievement(scoreList6, AppInstance.Instance._GameData._InGameCount);
	}

	/// <summary>
	/// Tests each entry not yet achieved against CheckValue using its condition type. The entry's
	/// value sits on the left, so Greater means CheckValue exceeds it: condition 1000 with
	/// CheckValue 1000 passes GreaterOrSame but not Greater. The reward is given and _IsAchieve set
	/// only when UnlockAchievement returns true, so a failed unlock is tried again next result.
	/// </summary>
	private void CheckGoogleAchievement(List<ExcelData_AchieveInfo> ScoreList, int CheckValue)
	{
		using (List<ExcelData_AchieveInfo>.Enumerator enumerator = ScoreList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ExcelData_AchieveInfo current = enumerator.Current;
				if (!current._IsAchieve)
				{
					int num = AppInstance.Instance._GameData._InGameResult_Scores[1];
					bool flag = false;
					switch (current._eConditionCheckType)
					{
					case eConditionCheckType.Same:
						if (current._ConditionValue == CheckValue)
						{
							flag = true;
						}
						break;
					case eConditionCheckType.Greater:
						if (current._ConditionValue < CheckValue)
						{
							flag = true;
						}
						break;
					case eConditionCheckType.Smaller:
						if (current._ConditionValue > CheckValue)
						{
							flag = true;
						}
						break;
					case eConditionCheckType.GreaterOrSame:
						if (current._ConditionValue <= CheckValue)
						{
							flag = true;
						}
						break;
					case eConditionCheckType.SmallerOrSame:
						if (current._ConditionValue >= CheckValue)
						{
							flag = true;
						}
						break;
					}
					if (flag && AppInstance.Instance._GooglePlayGame.UnlockAchievement(current._ID))
					{
						NGUI_Helper.PlusShieldCount(current._Reward, current._Message, true);
						current._IsAchieve = true;
					}
				}
			}
		}
	}

	public void onClickedExit()
	{
		if (null != this._showOffPage)
		{
			this._showOffPage.SetActive(false);
		}
	}

	public void onClickedFaceBook()
	{
		// The share call is made only on Android with the Java bridge present and online; offline
		// shows a message box. The click is logged on any platform.
		if (Application.platform == RuntimePlatform.Android && AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
		{
			bool flag = AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("IsOnline", new object[0]);
			if (flag)
			{
				// Posts the popped round score.
				AppInstance.Instance._fbManager.ShowOff(this._InGameResult._Score);
			}
			else
			{
				string notifyMessageData = " Offline Error! \n Please check your mobile network \n settings and try again ";
				GUI_NotifyMessage gUI_NotifyMessage = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Internet Disconnect", eGUIPanel_Multi.NotifyMessage);
				gUI_NotifyMessage.Initialize("Internet Disconnect", notifyMessageData, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
			}
		}
		AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_Facebook_Hit, 1);
	}

	public void onClickedGoogle()
	{
	}

	public void onClickedTwitter()
	{
		// Sends the popped round score and logs the click.
		AppInstance.Instance._Twitter.OnSendMessage(this._InGameResult._Score);
		AppInstance.Instance._Flurry_Log.Log(eFlurryData.New01_Twitter_Hit, 1);
	}

	/// <summary>
	/// Public hook that turns off the Twitter button and swaps its normal sprite.
	/// </summary>
	public void SucceededBoastTwitter()
	{
		GameObject gameObject = this._showOffPage.transform.FindChild("Twitter_Image Button").gameObject;
		UIButton component = gameObject.GetComponent<UIButton>();
		UISprite componentInChildren = gameObject.GetComponentInChildren<UISprite>();
		BoxCollider component2 = gameObject.GetComponent<BoxCollider>();
		component2.enabled = false;
		component.normalSprite = "Btn_Twitter_Non";
	}

	/// <summary>
	/// Turns the Facebook button's collider back on and resets its Background sprite, returning
	/// early if the share page or that child is missing.
	/// </summary>
	private void setOnEnableBtn()
	{
		if (null == this._showOffPage)
		{
			return;
		}
		BoxCollider component = this._showOffPage.transform.FindChild("FaceBook_Image Button").GetComponent<BoxCollider>();
		component.enabled = true;
		GameObject gameObject = this._showOffPage.transform.FindChild("FaceBook_Image Button").transform.FindChild("Background").gameObject;
		if (null == gameObject)
		{
			return;
		}
		UISprite component2 = gameObject.GetComponent<UISprite>();
		if (null != component2)
		{
			component2.spriteName = "Btn_Facebook_Nor";
		}
	}
}
