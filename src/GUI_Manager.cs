using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the NGUI panels. The UI Root prefab is instantiated once and kept across scene
/// loads; each panel is instantiated from GUI/Prefabs/&lt;enum name&gt; under "UI Root(Clone)/Camera",
/// so it is named "&lt;enum name&gt;(Clone)". One panel per eGUIPanel_OnlyOne slot; eGUIPanel_Multi
/// panels are keyed by an id.
/// </summary>
public class GUI_Manager
{
	// Set by the ad managers while an ad covers the screen, so the back key does not open the quit box.
	public bool						_IsChartBoostBackButtonBlock	= false;

	private const string			_PrefabPath		= "GUI/Prefabs/";
	private const string			_GameQuitID		= "Game Quit";

	private GameObject				_UIRoot			= null;
	private GameObject				_UIRootCamera	= null;

	private GameObject[]						_Panel_OnlyOne	= new GameObject[(int)eGUIPanel_OnlyOne.Max];
	private Dictionary<object, GameObject>[]	_Panel_Multi	= new Dictionary<object, GameObject>[(int)eGUIPanel_Multi.Max];

	public GUI_Manager()
	{
		for (int i = 0; i < _Panel_Multi.Length; i++)
		{
			_Panel_Multi[i] = new Dictionary<object, GameObject>();
		}
	}

	/// <summary>
	/// Android back key: asks before quitting, unless an ad is showing or the box is already open.
	/// </summary>
	public void		Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && false == _IsChartBoostBackButtonBlock)
		{
			if (false == _Panel_Multi[(int)eGUIPanel_Multi.NotifyMessage].ContainsKey(_GameQuitID))
			{
				GUI_NotifyMessage script = Attach_ToModal<GUI_NotifyMessage>(_GameQuitID, eGUIPanel_Multi.NotifyMessage);
				script.Initialize(_GameQuitID, " Do you want to quit the game? ", GUI_NotifyMessage.eMessageBoxStyle.eMB_OkCancel, OnGameQuit_MessageCallback);
			}
		}
	}

	private void	OnGameQuit_MessageCallback(object object_ID, GUI_NotifyMessage.eMessageCallback Callback)
	{
		if (GUI_NotifyMessage.eMessageCallback.eOK == Callback)
		{
			AppInstance.Instance._SceneManager.OnGameQuit();
		}
	}

	//-----------------------------------------------------------------------------------------
	// OnlyOne
	public GameObject	Attach(eGUIPanel_OnlyOne ePanel)
	{
		if (null == _Panel_OnlyOne[(int)ePanel])
		{
			_Panel_OnlyOne[(int)ePanel] = CreatePanel(ePanel.ToString());
		}

		return _Panel_OnlyOne[(int)ePanel];
	}

	public T	Attach<T>(eGUIPanel_OnlyOne ePanel) where T : Component
	{
		return GetOrAddScript<T>(Attach(ePanel));
	}

	public T	Attach_ToModal<T>(eGUIPanel_OnlyOne ePanel) where T : Component
	{
		return Attach<T>(ePanel);
	}

	public void		DeAttach(eGUIPanel_OnlyOne ePanel)
	{
		GameObject Panel = _Panel_OnlyOne[(int)ePanel];
		_Panel_OnlyOne[(int)ePanel] = null;

		if (null != Panel)
		{
			Object.Destroy(Panel);
		}
	}

	public T	GetScript<T>(eGUIPanel_OnlyOne ePanel) where T : Component
	{
		GameObject Panel = _Panel_OnlyOne[(int)ePanel];
		if (null == Panel)
		{
			return null;
		}

		return Panel.GetComponent<T>();
	}

	//-----------------------------------------------------------------------------------------
	// Multi: one panel per id; attaching an id again replaces its panel.
	public T	Attach_ToModal<T>(object ID, eGUIPanel_Multi ePanel) where T : Component
	{
		DeAttach(ID, ePanel);

		GameObject Panel = CreatePanel(ePanel.ToString());
		_Panel_Multi[(int)ePanel][ID] = Panel;

		return GetOrAddScript<T>(Panel);
	}

	public void		DeAttach(object ID, eGUIPanel_Multi ePanel)
	{
		GameObject Panel = null;
		if (_Panel_Multi[(int)ePanel].TryGetValue(ID, out Panel))
		{
			_Panel_Multi[(int)ePanel].Remove(ID);

			if (null != Panel)
			{
				Object.Destroy(Panel);
			}
		}
	}

	public void		DeAttach_NotifyMessage()
	{
		List<object> IDs = new List<object>(_Panel_Multi[(int)eGUIPanel_Multi.NotifyMessage].Keys);
		foreach (object ID in IDs)
		{
			DeAttach(ID, eGUIPanel_Multi.NotifyMessage);
		}
	}

	//-----------------------------------------------------------------------------------------
	public Camera	GetUIRootCamera()
	{
		return GetUIRootCameraObject().GetComponent<Camera>();
	}

	/// <summary>
	/// Everything under the UI camera belongs to the scene that ends, except the Loading panel,
	/// which stays up until InGame has loaded.
	/// </summary>
	public void		OnSceneChange()
	{
		GameObject Loading = _Panel_OnlyOne[(int)eGUIPanel_OnlyOne.Loading];

		for (int i = 0; i < _Panel_OnlyOne.Length; i++)
		{
			if (i != (int)eGUIPanel_OnlyOne.Loading)
			{
				_Panel_OnlyOne[i] = null;
			}
		}

		for (int i = 0; i < _Panel_Multi.Length; i++)
		{
			_Panel_Multi[i].Clear();
		}

		if (null == _UIRootCamera)
		{
			return;
		}

		Transform CameraTransform = _UIRootCamera.transform;
		for (int i = CameraTransform.childCount - 1; i >= 0; i--)
		{
			GameObject Child = CameraTransform.GetChild(i).gameObject;
			if (Child != Loading)
			{
				Object.Destroy(Child);
			}
		}
	}

	//-----------------------------------------------------------------------------------------
	private GameObject	GetUIRootCameraObject()
	{
		if (null == _UIRoot)
		{
			_UIRoot = (GameObject)Object.Instantiate(Resources.Load(_PrefabPath + "UI Root"));
			Object.DontDestroyOnLoad(_UIRoot);

			_UIRootCamera = _UIRoot.transform.FindChild("Camera").gameObject;
		}

		return _UIRootCamera;
	}

	private GameObject	CreatePanel(string PanelName)
	{
		Transform Parent = GetUIRootCameraObject().transform;

		GameObject Prefab = Resources.Load(_PrefabPath + PanelName) as GameObject;
		GameObject Panel = (GameObject)Object.Instantiate(Prefab);

		Panel.transform.parent = Parent;
		Panel.transform.localPosition = Prefab.transform.localPosition;
		Panel.transform.localRotation = Prefab.transform.localRotation;
		Panel.transform.localScale = Prefab.transform.localScale;

		return Panel;
	}

	private T	GetOrAddScript<T>(GameObject Panel) where T : Component
	{
		T Script = Panel.GetComponent<T>();
		if (null == Script)
		{
			Script = Panel.AddComponent<T>();
		}

		return Script;
	}
}
