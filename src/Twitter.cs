/*
 * Posts a score through the Java object's Twitter client. OnSendMessage stores the score and
 * clears _IsBoast. It then starts sign-in, whose completion arrives as NativeTwitterLoginComplete,
 * or writes at once if already signed in. OnTwitterWrite runs its body once per OnSendMessage: on
 * success it grants a shield and tells the result panel, on failure it shows an error, and each
 * time it then checks the first-boast achievement.
 */
using UnityEngine;

public class Twitter : MonoBehaviour 
{
	private int			_Score 		= 0;
    private bool        _IsBoast    = false;
	
	#region methods
	public void OnSendMessage(int Score)
	{
		_Score 		= Score;
        // Clearing the flag allows exactly one write for this request, even if completion
        // callbacks repeat.
        _IsBoast    = false;

        Debug.Log("OnSendMessage : TwitterClient");
		OnTwitterLogin();
	}
	
	private void OnTwitterLogin()
	{
		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
		{
            if (AppInstance.Instance._IsNetworkConnected == true)
            {
                bool IsSignIn = AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("TwitterClient_IsSignIn");

                if (IsSignIn == false)
                {
                    Debug.Log("OnTwitterLogin 01 : TwitterClient");

                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("TwitterClient_SignIn");
                }
                else
                {
                    Debug.Log("OnTwitterLogin 02 : TwitterClient");

                    OnTwitterWrite();
                }
            }
            else
            {
                string message = " Offline Error! \n Please check your mobile network \n settings and try again ";

                GUI_NotifyMessage script = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Internet Disconnect", eGUIPanel_Multi.NotifyMessage);
                script.Initialize("Internet Disconnect", message, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
            }
        }	
	}
	
	/// <summary>
	/// Routes through the instance registered on AppInstance, so the write uses that instance's
	/// _Score and _IsBoast.
	/// </summary>
	private void NativeTwitterLoginComplete(string str)
	{
		AppInstance.Instance._Twitter.OnTwitterWrite();
	}
	
	private void OnTwitterWrite()
	{
        if (_IsBoast == false)
		{
            _IsBoast = true;

            if (Application.platform == RuntimePlatform.Android &&
			    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
            {
                Debug.Log("OnTwitterWrite : TwitterClient_Upload");
                // With a score of 0 the && skips the upload call and no error is shown, but
                // CheckGoogleLogin still runs.
                if (_Score != 0 &&
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("TwitterClient_Upload", _Score.ToString()) == true)
                {
                    NGUI_Helper.PlusShieldCount(1, "Thanks !!", true);

                    GUI_GameResult script = AppInstance.Instance._GUI_Manager.GetScript<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult);

                    if (script != null)
                    {
                        script.SucceededBoastTwitter();
                    }
                }
                else if(_Score != 0)
                {
                    string message = " Unexpected error occured. Show-off failed. ";

                    GUI_NotifyMessage script = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Exception", eGUIPanel_Multi.NotifyMessage);
                    script.Initialize("Exception", message, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
                }
            }
            
            // Runs even off Android or after a failed upload; UnlockAchievement itself returns
            // false off Android or offline.
            CheckGoogleLogin();
        }
	}

    private void CheckGoogleLogin()
    {
        ExcelData_Achieve excelData_Achieve = ExcelDataManager.Instance.GetExcelData<ExcelData_Achieve>();
        // The achievement table is used without a null check, so it must already be loaded.
        System.Collections.Generic.List<ExcelData_AchieveInfo> achieveInfoList = excelData_Achieve.FindAchieveInfoList_byType(eAchievementType.First_Boast_Twitter);

        // Acts only when exactly one First_Boast_Twitter row exists and it is not yet achieved.
        // The reward is granted only when the unlock returns true, so a failed unlock is tried
        // again on the next boast.
        if (achieveInfoList.Count == 1 && achieveInfoList[0]._IsAchieve == false)
        {
            if (AppInstance.Instance._GooglePlayGame.UnlockAchievement(achieveInfoList[0]._ID) == true)
            {
                NGUI_Helper.PlusShieldCount(achieveInfoList[0]._Reward, achieveInfoList[0]._Message, true);
                achieveInfoList[0]._IsAchieve = true;
            }
        }
    }
	#endregion
}
