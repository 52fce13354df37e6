/*
 * Posts the player's score to Facebook and rewards the player with shields and an achievement.
 * ShowOff stores the score and starts a coroutine that calls FB.Init and then either logs in or,
 * if already logged in, posts a feed story at once; a successful login also posts the feed. The
 * feed callback records the response in _lastResponse and _messages. On a text response it adds
 * one shield and disables the result screen's Facebook button, and it then tries to unlock the
 * first-Facebook-boast achievement. The stored _score carries the value across the asynchronous
 * login callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class FaceBookManager : MonoBehaviour
{
	/// <summary>
	/// These public feed fields are passed to FB.Feed as they stand; CallFBFeed overwrites the
	/// recipient, link, link name, description and picture each time.
	/// </summary>
	public string FeedToId = string.Empty;
	public string FeedLink = string.Empty;
	public string FeedLinkName = string.Empty;
	public string FeedLinkCaption = string.Empty;
	public string FeedLinkDescription = string.Empty;
	public string FeedPicture = string.Empty;
	public string FeedMediaSource = string.Empty;
	public string FeedActionName = string.Empty;
	public string FeedActionLink = string.Empty;
	public string FeedReference = string.Empty;
	public bool IncludeFeedProperties = false;

	/// <summary>
	/// Sent with the feed only when IncludeFeedProperties is true; otherwise null is passed.
	/// </summary>
	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
	/// <summary>
	/// Latest status text from a Facebook callback, copied into _messages in every branch except
	/// those of ShowOffCallback.
	/// </summary>
	private string _lastResponse;
	private Texture2D _lastResponseTexture;
	private int _score;
	private GameObject _faceBtnBg;

	private string _messages;
	
	public void Start()
	{
        _lastResponse = " NONE ";
	}
	
	public void Update()
	{
	}
	
	public void OnGUI()
	{
	}
	
	public void initializeFaceBookInit()
	{
        Debug.Log( "FaceBook initialting Start ");
        _messages = "FaceBook initialting Start ";
		FB.Init(OnInitComplete, OnHideUnity, null);
	}

	public void FaceBookLogin()
	{
        Debug.Log( "FaceBook Login Sequance's Start ");
        _messages = "FaceBook Login Sequance's Start ";
		// Asks for the email and publish_actions permissions; LoginCallback continues the flow.
		FB.Login("email,publish_actions", LoginCallback );
	}

	// ui쪽 활성화 
	public void ShowOff( int score )
	{
		_score = score;
		_messages = " FacebookInitializeLoginSequence Start!!!!! ";
		StartCoroutine( FacebookInitializeLoginSequence() );
	}

	/// <summary>
	/// Calls FB.Init on every run and then branches on FB.IsLoggedIn: when not logged in it goes to
	/// FaceBookLogin, whose callback posts the feed; when logged in it posts the feed directly.
	/// </summary>
	IEnumerator FacebookInitializeLoginSequence()
	{
		Debug.Log(" User FB Logine ? " + FB.IsLoggedIn);
		initializeFaceBookInit();
		if( false == FB.IsLoggedIn )
		{
			Debug.Log(" User FB IsInitialized ? " + FB.IsInitialized);
			FaceBookLogin();
		}
		else
		{
			CallFBFeed( _score );
		}
		
		yield return null;
	}

	/// <summary>
	/// Three outcomes: an error, a still-logged-out state treated as cancelled, or success; only
	/// success goes on to post the feed with the score saved by ShowOff.
	/// </summary>
	private void LoginCallback(FBResult result)
	{
		if (result.Error != null)
		{
			_lastResponse = "Error Response:\n" + result.Error;
			_messages = _lastResponse;
		}
		else if (!FB.IsLoggedIn)
		{
			_lastResponse = "Login cancelled by Player";
			_messages = _lastResponse;
		}
		else
		{			
			_lastResponse = "Login was successful!";
			_messages = _lastResponse;
			CallFBFeed( _score );
		}

        Debug.Log("FB.Login Result : " + _lastResponse );
	}

	/// <summary>
	/// Waits for the end of the frame, encodes the GUI/Common/Banner_Wep texture to PNG and uploads
	/// it to me/photos with a message formatted from the score; ShowOffCallback receives the
	/// result.
	/// </summary>
	IEnumerator TakeScreenshotShowOff( int score )
	{
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		byte[] screenshot = null;
		Texture2D tex = null;
		tex = Resources.Load( "GUI/Common/Banner_Wep") as Texture2D;
        screenshot = tex.EncodeToPNG();
        
		var wwwForm = new WWWForm();
		
		wwwForm.AddBinaryData( "image", screenshot, "InteractiveConsole.png" );
		
		string message = string.Format( GameDefine._faceBookMessage, score  );
		wwwForm.AddField("message", message);
		FB.API("me/photos", Facebook.HttpMethod.POST, ShowOffCallback, wwwForm);
	}

	/// <summary>
	/// Fills the feed fields with the current user as recipient and a link name formatted from the
	/// score, then posts; FeedCallBack handles the result.
	/// </summary>
	public void CallFBFeed( int scores )
    {
    		FeedToId = FB.UserId;
    		FeedLinkDescription = "market://details?id=com.example.spinwarrior";
    		FeedPicture = "http://mobileportal.studio.example/event/spinwarrior/SW_Feed_Icon.jpg";
    		FeedLinkName = string.Format( GameDefine._faceBookMessage,scores );
    		FeedLink = "https://market.android.com/details?id=com.example.spinwarrior";
    		_messages = " User Post Sequence's Start ";
    	
            Dictionary<string, string[]> feedProperties = null;
            if (IncludeFeedProperties)
            {

                feedProperties = FeedProperties;
            }
           FB.Feed(
               toId: FeedToId,
               link: FeedLink,
               linkName: FeedLinkName,
               linkCaption: FeedLinkCaption,
               linkDescription: FeedLinkDescription,
               picture: FeedPicture,
               mediaSource: FeedMediaSource,
               actionName: FeedActionName,
               actionLink: FeedActionLink,
               reference: FeedReference,
               properties: feedProperties,
               callback: FeedCallBack
           );
    }

    /// <summary>
    /// Checks the result in the order error, text, texture, empty; only a text response counts as a
    /// successful post.
    /// </summary>
    public void FeedCallBack(FBResult result)
    {
        _lastResponseTexture = null;
        if (!string.IsNullOrEmpty(result.Error))
        {
            _lastResponse = "Error Response:\n" + result.Error;
            _messages = _lastResponse;
        }
        else if (!string.IsNullOrEmpty(result.Text))
        {
            _lastResponse = "Success Response:\n" + result.Text;

            // 포스팅 성공시 쉴드 추가
            NGUI_Helper.PlusShieldCount(1, string.Empty, true);
            // After the one-shield reward, the Facebook button is disabled so it no longer
            // receives clicks on this result screen.
            setOffEnableBtn();

            _messages = _lastResponse;
        }
        else if (result.Texture != null)
        {
            _lastResponseTexture = result.Texture;
            _lastResponse = "Success Response: texture\n";
            _messages = _lastResponse;
        }
        else
        {
            _lastResponse = "Empty Response\n";
            _messages = _lastResponse;
        }

		// 페이스북 페이지 홍보 
		ExcelData_Achieve excelData_Achieve = ExcelDataManager.Instance.GetExcelData<ExcelData_Achieve>();
		// This achievement step runs after every feed outcome; it acts only when the table holds
		// exactly one First_Boast_Facebook entry that is not yet marked achieved.
		List<ExcelData_AchieveInfo> excelData_AchieveInfos = excelData_Achieve.FindAchieveInfoList_byType( eAchievementType.First_Boast_Facebook );
		if( 1 == excelData_AchieveInfos.Count )
		{
			if( false == excelData_AchieveInfos[0]._IsAchieve )
			{
				//업적달성 시도
				if( AppInstance.Instance._GooglePlayGame.UnlockAchievement( excelData_AchieveInfos[0]._ID ) )
				{
					// The reward and message come from the achievement row and are granted only
					// when UnlockAchievement returns true.
					NGUI_Helper.PlusShieldCount( excelData_AchieveInfos[0]._Reward, excelData_AchieveInfos[0]._Message, true );
					excelData_AchieveInfos[0]._IsAchieve = true;	// 업적이 달성 되었으면 Ui연출은 한번만 나와야되므로
				}
			}
		}		
    }

    /// <summary>
    /// Checks the photo upload result the same way as FeedCallBack but only updates _lastResponse
    /// and the texture, granting nothing.
    /// </summary>
    private void ShowOffCallback(FBResult result)
	{
		_lastResponseTexture = null;
		
		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty(result.Error))
		{
			_lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			_lastResponse = "Success Response:\n" + result.Text;
		}
		else if (result.Texture != null)
		{
			_lastResponseTexture = result.Texture;
			_lastResponse = "Success Response: texture\n";
		}
		else
		{
			_lastResponse = "Empty Response\n";
		}
	}

	/// <summary>
	/// Only logs and records the init state; nothing in the login flow waits on this callback.
	/// </summary>
	void OnInitComplete()
	{
		Debug.Log("FB.Init completed :" + FB.IsInitialized);
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		_messages = "FB.Init completed :" + FB.IsInitialized;
	}

	void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}

	/// <summary>
	/// Walks a fixed path from the cloned UI root to the result screen's ShowOff node, disables the
	/// Facebook button's collider so it stops receiving clicks, and swaps its sprite to
	/// Btn_Facebook_Non.
	/// </summary>
	private void setOffEnableBtn()
	{
        GameObject go = GameObject.Find("UI Root(Clone)").transform.FindChild("Camera").transform.FindChild("GameResult(Clone)").transform.FindChild("Anchor_Center").transform.FindChild("ShowOff").gameObject;
        if (null == go) return;

        go.transform.FindChild("FaceBook_Image Button").GetComponent<BoxCollider>().enabled = false;

        _faceBtnBg = go.transform.FindChild("FaceBook_Image Button").transform.FindChild("Background").gameObject;
        if (null == _faceBtnBg) return;

        UISprite faceSprt = _faceBtnBg.GetComponent<UISprite>();
        if (null != faceSprt)
            faceSprt.spriteName = "Btn_Facebook_Non";
	}

	/// <summary>
	/// Counterpart of setOffEnableBtn on a different path, under UI Root and Continue; it
	/// re-enables the collider and sets the Btn_Facebook_Nor sprite.
	/// </summary>
	void setOnEnableBtn()
	{
        GameObject go = GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("Continue").transform.FindChild("GameResult").transform.FindChild("Anchor_Center").transform.FindChild("ShowOff").gameObject;
        if (null == go) return;

        go.transform.FindChild("FaceBook_Image Button").GetComponent<BoxCollider>().enabled = true;

        _faceBtnBg = go.transform.FindChild("FaceBook_Image Button").transform.FindChild("Background").gameObject;
        if (null == _faceBtnBg) return;

        UISprite faceSprt = _faceBtnBg.GetComponent<UISprite>();
        if (null != faceSprt)
            faceSprt.spriteName = "Btn_Facebook_Nor";
	}
}
