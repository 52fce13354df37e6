/*
 * Drives Google Play Games sign-in and achievements through the Java object held by
 * AndroidJavaConnect, so that object must be set up first. Sign-in completion arrives as
 * NativeGooglePlayGameSignIn, which asks for achievement states. Each state reply reaches
 * NativeGooglePlayAchieveState and updates the matching row of the ExcelData_Achieve table. A
 * locked GoogleLogin achievement is unlocked right away and its shield reward granted.
 * UnlockAchievement is also used by Twitter.
 */
using UnityEngine;

public class GooglePlayGame : MonoBehaviour 
{
    #region methods
    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null &&
			AppInstance.Instance._IsNetworkConnected == true)
        {
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_SignIn");
		}
	}

    /// <summary>
    /// Unlike the other methods it checks neither the platform nor the Java object.
    /// AndroidJavaConnect.NativeNetworkStatus calls it when the network comes back.
    /// </summary>
    public void ResetNetwork(bool IsNetworkConnected)
    {
        if (IsNetworkConnected == true)
        {
            bool IsSignIn = AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("GooglePlayGame_IsSignIn");

            if (IsSignIn == true)
            {
                AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_RequestAchieve");
            }
            else
            {
                AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_SignIn");
            }
        }
    }

    private void NativeGooglePlayGameSignIn(string Message)
	{
		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
		{
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_RequestAchieve");
		}
	}

	private void NativeGooglePlayAchieveState(string Message)
	{
		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
		{
            // The message needs at least three '_'-separated parts. The first two form the
            // achievement ID and the third is "Unlock" or "Lock": "A_B_Lock" gives ID "A_B", state
            // Lock.
            string[] strTok = Message.Split('_');

            ExcelData_Achieve ExcelData_Achieve = ExcelDataManager.Instance.GetExcelData<ExcelData_Achieve>();
            if (ExcelData_Achieve != null)
            {
                string strID = strTok[0] + "_" + strTok[1];
                // The result is used without a null check, so the ID must exist in the table.
                ExcelData_AchieveInfo excelData_AchieveInfo = ExcelData_Achieve.FindAchieveInfo_byID(strID);

                if (strTok[2] == "Unlock")
                {
                    excelData_AchieveInfo._IsAchieve = true;
                }
                else if (strTok[2] == "Lock")
                {
                    excelData_AchieveInfo._IsAchieve = false;

                    // A Lock reply for a GoogleLogin row unlocks it at once. The reward and flag
                    // are set only if the unlock call returns true.
                    if (excelData_AchieveInfo._eAchievementType == eAchievementType.GoogleLogin &&
                        UnlockAchievement(excelData_AchieveInfo._ID) == true)
                    {
                        NGUI_Helper.PlusShieldCount(excelData_AchieveInfo._Reward, excelData_AchieveInfo._Message, true);
                        excelData_AchieveInfo._IsAchieve = true;
                    }
                }
            }
        }
	}
	
	/// <summary>
	/// Returns false off Android, without the Java object or while offline. Otherwise it returns
	/// the Java call's result.
	/// </summary>
	public bool UnlockAchievement(string ID)
	{
		if(Application.platform == RuntimePlatform.Android &&
			AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null &&
			AppInstance.Instance._IsNetworkConnected == true)
		{
			return AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("GooglePlayGame_UnlockAchieve", ID);
		}
		
		return false;
	}
	
	public void ShowGooglePlayAchievement()
    {
        if (Application.platform == RuntimePlatform.Android &&
            AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject != null)
        {
            if (AppInstance.Instance._IsNetworkConnected == true)
            {
                bool IsSignIn = AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("GooglePlayGame_IsSignIn");

                if (IsSignIn == true)
                {
                    bool success = AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call<bool>("GooglePlayGame_ShowAchieve");
                    // A failed show is reported as a login problem in a modal message.
                    if (success == false)
                    {
                        string message = " Log in to \n Google Play service first.";

                        GUI_NotifyMessage script = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>("Google Login", eGUIPanel_Multi.NotifyMessage);
                        script.Initialize("Google Login", message, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
                    }
                }
                else
                {
                    // Signing out before signing in restarts the whole sign-in flow. The
                    // achievement list is not shown on this tap.
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_SignOut");
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("GooglePlayGame_SignIn");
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
	#endregion
}
