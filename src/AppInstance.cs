/*
 * Keeps one persistent application object that owns the game-wide managers and drives their
 * per-frame updates. CreateInstance builds the GameObject once, keeps it across scene loads and
 * creates only the scene and asset bundle managers. CreateSingleton must be called afterwards to
 * build the service GameObjects and the remaining managers; until then, Update skips every manager
 * that is still null. Instance returns null before CreateInstance runs. Native resume messages
 * show a pause panel during play, and application pause freezes scaled game time.
 */
using UnityEngine;

public class AppInstance : MonoBehaviour
{
	public int _Version = 1;

	private static AppInstance _instance = null;

	public GameData _GameData;
	public ServerData _ServerData;
	public SceneManager _SceneManager;
	public AssetBundleLoadManager _AssetBundleLoadManager;
	public TextureResourceManager _TextureResourceManager;
	public ModelResourceManager _ModelResourceManager;
	public MaterialResourceManager _MaterialResourceManager;
	public CharacterSMRResourceManager _CharacterSMRResourceManager;

	public CharacterManager _CharacterManager;
	public EnemyManager _EnemyManager;
	public GameEventManager _GameEventManager;
	public MyInfo _MyInfo;
	public FriendsList _FriendsList;
	public ItemInven _ItemInven;
	public SoundPlayer _SoundPlayer;
	public ParticleManager _ParticleManager;
	public Drop_ItemManager _Drop_ItemManager;
	public Used_EffectManager _Used_EffectManager;
	public NetworkSession _ClientNetWork;
	public EventInfoManager _EventInfoManager;
	public DataStackManager _DataStackManager;
	public VehicleLinkManager _VehicleLinkManager;
	public GUI_Manager _GUI_Manager;

	public WebServerCallManager _WebServerCallManager;
	public Flurry_Log _Flurry_Log;
	public AndroidJavaConnect _AndroidJavaConnect;
	
	public VideoAdsManager _VideoAdsManager;
	public InterstitialAdsManager _InterstitialAdsManager;

	public GooglePlayGame _GooglePlayGame;
	public Twitter _Twitter;
	public DebugScreen _DebugScreen;

	public bool _IsNetworkConnected = false;
	public FaceBookManager _fbManager;

	public static void CreateInstance()
	{
		// Repeated calls do nothing; only the first call creates the object.
		if (null == _instance)
		{
			GameDefine gameDefine = new GameDefine();
			
			_instance = new GameObject ("AppInstance").AddComponent<AppInstance> ();
			// Keeps the component's GameObject alive across scene changes.
			DontDestroyOnLoad (_instance);
			_instance.LoadingTable ();
		}
	}
	
	public static AppInstance Instance
	{
		get { return _instance;}
	}

	/// <summary>
	/// Called from CreateInstance. It creates only the managers needed before CreateSingleton runs.
	/// </summary>
	void LoadingTable()
	{
		_SceneManager = new SceneManager ();
		_AssetBundleLoadManager = new AssetBundleLoadManager ();
	}

	/// <summary>
	/// Each MonoBehaviour service gets its own GameObject marked DontDestroyOnLoad, so it survives
	/// scene loads just as AppInstance does; the plain-class managers are constructed after that.
	/// Nothing checks for existing objects, so every call creates a new set.
	/// </summary>
	public void CreateSingleton()
	{
		GameObject go = null;

		go = new GameObject ("FlurryManager");
		DontDestroyOnLoad(go);
		FlurryManager flurry = go.AddComponent<FlurryManager>();
		flurry.apiKey_Android = "YOUR_FLURRY_API_KEY";

		go = new GameObject ("AndroidJavaConnect");
		DontDestroyOnLoad(go);
		_AndroidJavaConnect = go.AddComponent<AndroidJavaConnect>();

		go = new GameObject ("VideoAdsManager");
		DontDestroyOnLoad(go);
		_VideoAdsManager = go.AddComponent<VideoAdsManager>();

		go = new GameObject ("InterstitialAdsManager");
		DontDestroyOnLoad(go);
		_InterstitialAdsManager = go.AddComponent<InterstitialAdsManager>();

		go = new GameObject ("GooglePlayGame");
		DontDestroyOnLoad(go);
		_GooglePlayGame = go.AddComponent<GooglePlayGame>();

		go = new GameObject ("DebugScreen");
		DontDestroyOnLoad (go);
		_DebugScreen = go.AddComponent<DebugScreen> ();

		go = new GameObject("FaceBookManager");
		DontDestroyOnLoad (go);
		_fbManager = go.AddComponent <FaceBookManager>();

		go = new GameObject("Twitter");
		DontDestroyOnLoad (go);
		_Twitter = go.AddComponent <Twitter>();
		_Twitter.gameObject.AddComponent<Twitter>();

		go = new GameObject("NetworkSession");
		DontDestroyOnLoad (go);
		_ClientNetWork = go.AddComponent <NetworkSession>();
		_ClientNetWork.Initialize (false);

		_GameData = new GameData ();
		_ServerData = new ServerData ();

		_TextureResourceManager = new TextureResourceManager ();
		_ModelResourceManager = new ModelResourceManager();
		_MaterialResourceManager = new MaterialResourceManager();
		_CharacterSMRResourceManager = new CharacterSMRResourceManager();

		_CharacterManager = new CharacterManager ();
		_EnemyManager = new EnemyManager ();
		_GameEventManager = new GameEventManager ();
		_SoundPlayer = new SoundPlayer ();
		_MyInfo = new MyInfo ();
		_FriendsList = new FriendsList();
		_ItemInven = new ItemInven ();
		_ParticleManager = new ParticleManager ();
		_Drop_ItemManager = new Drop_ItemManager ();
		_Used_EffectManager = new Used_EffectManager ();
		_EventInfoManager = new EventInfoManager ();
		_DataStackManager = new DataStackManager ();
		_VehicleLinkManager = new VehicleLinkManager ();
		_GUI_Manager = new GUI_Manager ();
		_WebServerCallManager = new WebServerCallManager ();
		_Flurry_Log = new Flurry_Log ();

		// Makes sure the factor object exists before TestAccountInfo runs on _MyInfo.
		if (_MyInfo.UserInfoFactor == null) {
			_MyInfo.UserInfoFactor = new UserInfo_Factor();
		}

		_MyInfo.TestAccountInfo ();
	}

	/// <summary>
	/// Unity calls this every frame. Managers update in the fixed order below, so characters and
	/// enemies update before scenes, events, particles and the GUI. The null checks cover the time
	/// between CreateInstance and CreateSingleton.
	/// </summary>
	void Update()
	{
		if (_CharacterManager != null) {
			_CharacterManager.Update();
		}

		if (_EnemyManager != null) {
			_EnemyManager.Update ();
		}
		
		if (_SceneManager != null) {
			_SceneManager.Update ();
		}

		if (_GameEventManager != null) {
			_GameEventManager.Update ();
		}

		if (_ParticleManager != null) {
			_ParticleManager.Update ();
		}

		if (_Drop_ItemManager != null) {
			_Drop_ItemManager.Update ();
		}

		if (_Used_EffectManager != null) {
			_Used_EffectManager.Update ();
		}

		if (_VehicleLinkManager != null) {
			_VehicleLinkManager.Update ();
		}

		if (_GUI_Manager != null) {
			_GUI_Manager.Update ();
		}

		if (_Flurry_Log != null) {
			_Flurry_Log.Update ();
		}
	}

	void NativePause(string pause)
	{
	}
	
	void NativeResume(string resume)
	{
		// Shows the pause modal only while a game is in progress, detaching any notify message
		// first.
		if (GameInfo._IsInGamePlaying)
		{
			Instance._GUI_Manager.DeAttach_NotifyMessage();
			Instance._GUI_Manager.Attach_ToModal<GUI_Pause>(eGUIPanel_OnlyOne.Pause);
		}
	}

	void OnApplicationQuit()
	{
		// Destroys only this component, not its GameObject.
		DestroyImmediate (this);
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			// A timeScale of 0 stops scaled time while the app is paused. Resuming sets it back to
			// exactly 1, which replaces any other scale that was set before the pause.
			Time.timeScale = 0.0f;
		} else {
			Time.timeScale = 1.0f;
		}
	}
}
