using UnityEngine;

public class GUI_NotifyMessage : MonoBehaviour {

    public enum eMessageBoxStyle
    {
        eMB_Ok          = 0,
        eMB_OkCancel    = 1,
    }

    public enum eMessageCallback
    {
        eOK         = 0, 
        eCancel		= 1,   
    }

    UILabel _messageLabel;
    GameObject _onlyOk;
    GameObject _okAndcancel;

    public delegate void MESSAGENOTIFY_DELEGATE(object object_ID, eMessageCallback Callback);
    public event MESSAGENOTIFY_DELEGATE _MessageNotifyCallback;

    object _object_ID;

    public void Initialize(object object_ID, string message, eMessageBoxStyle style)
    {
        Initialize(object_ID, message, style, null);
    }

    public void Initialize(object object_ID, string message, eMessageBoxStyle style, MESSAGENOTIFY_DELEGATE Callback)
    {
        _object_ID = object_ID;

        _MessageNotifyCallback = Callback;

        _onlyOk = Helper.FindChildGameObject(this.gameObject, "OnlyOk");
        _okAndcancel = Helper.FindChildGameObject(this.gameObject, "OkANDCancel");

        GameObject gameObject = Helper.FindChildGameObject(this.gameObject, "TextLabel");
        _messageLabel = gameObject.GetComponent<UILabel>();

        NGUI_Helper.SetCallback_UIButton(_onlyOk, "Ok_Button", this, "OnClickedOk");

        NGUI_Helper.SetCallback_UIButton(_okAndcancel, "Ok_Button", this, "OnClickedOk");
        NGUI_Helper.SetCallback_UIButton(_okAndcancel, "Cancel Button", this, "OnClickedCancel");

        _messageLabel.text = message;

        switch (style)
        {
            case eMessageBoxStyle.eMB_Ok:
                _onlyOk.SetActive(true);
                _okAndcancel.SetActive(false);
                break;
            case eMessageBoxStyle.eMB_OkCancel:
                _onlyOk.SetActive(false);
                _okAndcancel.SetActive(true);
                break;
        }
       
        // 게임 종료 
        if (typeof(string) == _object_ID.GetType())
        {
            string s = (string)_object_ID;
           
            if (s == "Game Quit")
            {
                // Banner ON                
                
#if UNITY_ANDROID
                if (UnityEngine.Application.platform == RuntimePlatform.Android
                    && null != AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject)
                {
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("showBanner");
                } 
#endif

                GameObject obj = Helper.FindChildGameObject(this.gameObject, "Group");
                obj.transform.localPosition = new Vector3(0.0f, -270.0f, 0.0f);
            }
        }
    }

    public void OnClickedOk()
    {
        if (null != _MessageNotifyCallback)
            _MessageNotifyCallback(_object_ID, eMessageCallback.eOK);

        // soultaker
        Debug.Log(GameInfo._isDownLoad);
        if (GameInfo._isDownLoad)
        {
            GameInfo._isDownLoad = false;
        }
        AppInstance.Instance._GUI_Manager.DeAttach(_object_ID, eGUIPanel_Multi.NotifyMessage);
    }

    public void OnClickedCancel()
    {
        // 게임 종료
        // Banner OFF
        if (typeof(string) == _object_ID.GetType())
        {
            string s = (string)_object_ID;

            if (s == "Game Quit")
            {

#if UNITY_ANDROID
                if (UnityEngine.Application.platform == RuntimePlatform.Android
                    && null != AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject)
                {
                    AppInstance.Instance._AndroidJavaConnect._AndroidJavaObject.Call("hideBanner");
                }
#endif
            }
        }

        if (null != _MessageNotifyCallback)
            _MessageNotifyCallback(_object_ID, eMessageCallback.eCancel);
        AppInstance.Instance._GUI_Manager.DeAttach(_object_ID, eGUIPanel_Multi.NotifyMessage);
    }

    public object GetObjectID()
    {
        return _object_ID;
    }
}
