/*
 * On Android, Awake reads a static instance from the Java activity class and keeps it in
 * _AndroidJavaObject for the other managers, then seeds the shared network flag from its IsOnline
 * call. NativeNetworkStatus takes later connection reports as strings.
 */
using UnityEngine;

public class AndroidJavaConnect : MonoBehaviour 
{
    public AndroidJavaObject _AndroidJavaObject;

    #region methods
    void Awake()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
        	AndroidJavaClass _AndroidJavaClass  = new AndroidJavaClass("com.lannodex.spinwarrior.UnityActivity");
	        _AndroidJavaObject                  = _AndroidJavaClass.GetStatic<AndroidJavaObject>("m_instance");
	
	        AppInstance.Instance._IsNetworkConnected = _AndroidJavaObject.Call<bool>("IsOnline");
        }
    }

	/// <summary>
	/// Only the exact strings "true" and "false" change the flag. Only a "true" report also makes
	/// GooglePlayGame retry sign-in or achievement loading.
	/// </summary>
	private void NativeNetworkStatus(string IsConnected)
	{
		if(IsConnected == "true")
        {
            AppInstance.Instance._IsNetworkConnected = true;
			AppInstance.Instance._GooglePlayGame.ResetNetwork(true);
        }
        else if (IsConnected == "false")
        {
            AppInstance.Instance._IsNetworkConnected = false;
        }
	}
    #endregion
}
