/*
 * Draws a red debug overlay near the bottom-left corner, and every step is gated by
 * GameDefine._IsDebugScreen. Update counts frames while a timer set up in Start runs, and each
 * time that timer's callback fires the count is copied for display and reset. A separate play
 * clock adds up frame time between SetInGameStart and SetInGameEnd, and OnGUI draws both values.
 */
using UnityEngine;

/**
 * @brief (Etc)DebugScreen
 */
public class DebugScreen : MonoBehaviour 
{
	/* private var */
	int							_FrameCount					= 0;
	/// <summary>
	/// Text of the last completed frame count; it stays empty until the timer callback first fires,
	/// so the label first shows only "Frame : ".
	/// </summary>
	string						_Frame						= string.Empty;
	Transformer_Scalar			_Time_Frame					= new Transformer_Scalar(0.0f);
	bool						_IsInGameStart				= false;

	bool						_InGamePlayTimePause		= false;
	float						_InGamePlayTime				= 0.0f;

	GUIStyle					_GUI_Style					= new GUIStyle();

	// Use this for initialization
	void Start () 
	{
		// The font, style and timer are set up only here, so the flag's value when Start runs
		// decides whether they are ever configured.
		if(GameDefine._IsDebugScreen == true)
		{
			// Create GUIStyle
			_GUI_Style.font							= Resources.Load("Font/NanumGodic", typeof(Font)) as Font;
			_GUI_Style.fontSize						= 28;
			_GUI_Style.fontStyle					= FontStyle.Bold;
			_GUI_Style.normal.textColor				= new Color(1.0f, 0.0f, 0.0f, 1.0f);
			_GUI_Style.alignment					= TextAnchor.LowerLeft;

			// Enqueue 1Second Event
			TransformerEvent_Scalar	impulse	= null;
			impulse										= new TransformerEvent_Scalar(1.0f, 0.0f);
			_Time_Frame.AddEvent(impulse);

			_Time_Frame.SetCallback(null, OnDone_Timer_Frame);
			_Time_Frame.OnPlay();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameDefine._IsDebugScreen == true)
		{
			_Time_Frame.Update(Time.deltaTime);
			_FrameCount++;

			if(_IsInGameStart == true)
			{
				if(_InGamePlayTimePause == false)
				{
					_InGamePlayTime += Time.deltaTime;
				}
			}
		}
	}

	void OnDone_Timer_Frame(TransformerEvent eventValue)
	{
		if(GameDefine._IsDebugScreen == true)
		{
			// Set Frame Var
			_Frame									= _FrameCount.ToString();
			_FrameCount								= 0;

			// Stopping and then playing again restarts the timer, so the next count covers a fresh
			// interval.
			_Time_Frame.OnStop();
			_Time_Frame.OnPlay();
		}
	}

	/* public func */
	public void SetInGameStart()
	{
		if(GameDefine._IsDebugScreen == true)
		{
			_InGamePlayTime							= 0.0f;
			_IsInGameStart							= true;
			_InGamePlayTimePause					= false;
		}
	}

	public void SetInGameEnd()
	{
		if(GameDefine._IsDebugScreen == true)
		{
			_InGamePlayTimePause					= true;
		}
	}

	public void OnGUI()
	{
		if(GameDefine._IsDebugScreen == true)
		{
			// Render FPS
			GUI.Label(new Rect(10, Screen.height-60, 128, 30), "Frame : " + _Frame, _GUI_Style);

			// Render In-Game Time
			if(_IsInGameStart == true)	//Ingame Time
			{
				// Integer division and remainder on the truncated seconds: 125.7 gives 2 and 5,
				// shown as 02:05.
				string		strTime		= string.Format("{0:00}:{1:00}", (int)_InGamePlayTime/60, (int)_InGamePlayTime%60 );
				GUI.Label(new Rect(10, Screen.height-90, 128, 30), "InGame Time : " + strTime, _GUI_Style);
			}

		}
	}

}
