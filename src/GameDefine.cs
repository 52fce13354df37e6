/*
 * Holds static tuning values for scenes, waves, scoring, ball speed, asset bundle naming, enemy
 * death flight, ad-continue waves and the share text. These are mutable static fields, not
 * constants, so any code can change them at runtime. The file also declares the GameEvent base,
 * whose OnDone unregisters the event from the shared GameEventManager. GameEvent_GameEffect adds a
 * counter of matching animation events that is counted down as they arrive.
 */
using UnityEngine;

public class GameDefine
{
    public static string[] _StrSceneName =
    {
        "Logo",
        "Init",
        "InGame",
        "InGameAfter",
    };

    public static bool _IsDebugScreen                           = false;
    public static bool _InGame_UnBeatableMode                   = false;

    // Map
    public static uint _InGame_Endless_StageMap_ResID           = 1008002001;
    public static uint _InGame_Endless_StoneFigure_ResID        = 1009002001;

    // Wave
    public static int _InGameEnemyMaxLine                       = 10;
	public static float _DropItemSpeed							= 275.0f;
	public static float _EnemyBackGroundMargin                  = 15.0f;
    public static float _EnemyStartPosInterval                  = 300.0f;
    public static float _EnemyStartJumpStartScale               = 0.3f;
    public static float _EnemyInterval                          = 60.0f;
    public static float _EnemyStartJumpTime                     = 1.0f;
    public static int _EnemyPopupLineCount                      = 5;
    public static int _EnemyPopupInterval                       = 5;
    public static float _MaxLine_UintFrontPos                   = 50.0f;
    public static int _sNoneWaveEnemyGroupID                    = -1;

    // Scoring
    public static int _ActiveCalcu_SpinPoint                    = 240;
    /// <summary>
    /// Seven ascending thresholds, the first equal to _ActiveCalcu_SpinPoint.
    /// </summary>
    public static int[] _LimitSpinPoint                         = { 240, 540, 900, 1320, 2000, 2920, 4080 };

    // BallSpeed
    public static float _PlayerTouchIncreaseBallSpeedMaxValue   = 2;
    public static float _PlayerTouchIncreaseBallSpeedDuaring    = 0.1f;

    // ShaderName
    public static string _CommonShaderName                      = "Unlit/Texture";

    // Bundle
    public static string _Attach_AssetBundle_Smr                = "_SkinnedMeshRenderer";
    public static string _Attach_AssetBundle_Bones              = "_Bones";
    public static string _Attach_AssetBundle_Animation          = "_Animation";

    public static string _AssetBundleURL                        = "http://203.0.113.10:20100/cube/assets/Viking_Resource";

    // Enemy DieFlying
    public static float _Ene_Die_Flying_Distance_Min            = 900.0f;
    public static float _Ene_Die_Flying_Distance_Max            = 1080.0f;
    public static float _Ene_Die_Flying_Height_Rate             = 0.25f;
    public static float _Ene_Die_Flying_Speed                   = 0.7f;

    // Enemy Die_Spin Flying
    public static float _Ene_Die_Flying_Distance_Min_Spin       = 1000.0f;
    public static float _Ene_Die_Flying_Distance_Max_Spin       = 1280.0f;
    public static float _Ene_Die_Flying_Height_Rate_Spin        = 0.55f;
    public static float _Ene_Die_Flying_Speed_Spin              = 1.0f;

    // Enemy SpeedIncrease
    public static int _Ene_Wave_MoveSpeed_InCrease              = 10;

    // EndlessAfter
    public static int _WaveNumber_EndlessAfter_Min              = 25;
    public static int _WaveNumber_EndlessAfter_Max              = 30;

    // BallRespawnDelay
    public static float _BallLostRespawnDelay                   = 1.0f;

    // SpinBallSpeedMultiple
    public static float _SpinBallSpeedMultiple                  = 0.07f;

    // Wave_Show_Enemy
    public static float _WavePopupDelay                         = 0.1f;
    public static float _WavePopupDelay_Max                     = 2.0f;

    // FaceBook
    public static string _faceBookMessage                       = " Guys! I've done {0} soldiers at the Colosseum! Beat me! Spin Warrior! ";
}

public class GameEvent
{
    /// <summary>
    /// Subclasses assign this. The base never does, so it otherwise stays at the enum's zero value.
    /// </summary>
    protected eGameEventType _eGameEventType;

    #region methods
    public virtual void Update() { }
    /// <summary>
    /// Only unregisters from the manager; it does not call OnDestroy.
    /// </summary>
    public virtual void OnDone() { AppInstance.Instance._GameEventManager.RemoveGameEvent(this); }

    public virtual eGameEventType GetGameEventType() { return _eGameEventType; }
    public virtual void OnDestroy() {}
    #endregion
}

public class GameEvent_GameEffect : GameEvent
{
	protected Used_Effect				_Used_Effect			= null;
    protected Character                 _Character_Agent        = null;
    protected ExcelData_EffectDataInfo  _ExcelData_EffectDataInfo = null;
    protected bool                      _IsImmediateExecute     = false;
    /// <summary>
    /// Starts at 1, so IsValidAnimEvent is true before Calculate_ValidAnimEventCount runs.
    /// </summary>
    protected int                       _ValidAnimEventCount    = 1;

    #region methods
    public virtual void OnAnimEvent(Character agentCharacter, EventInfo eventInfo) { }
    public virtual void SetUsed_Effect(Used_Effect effect)
    {
        _Used_Effect = effect;
    }
    /// <summary>
    /// Needs a non-null _Character_Agent. Resets the count to 0, then counts the events named
    /// EventName in the agent's current animation. If no event group is found the count stays 0 and
    /// IsValidAnimEvent returns false.
    /// </summary>
    public virtual void Calculate_ValidAnimEventCount(string EventName)
    {
        _ValidAnimEventCount = 0;

        string strModelFileName = _Character_Agent.GetModelFileName();
        string strAnimName = _Character_Agent.GetCurrAnimName();

        EventGroupInfo eventGroupInfo = AppInstance.Instance._EventInfoManager.FindEventGroupInfo(strModelFileName, strAnimName);
        if (eventGroupInfo != null)
        {
            int iNumEvent = eventGroupInfo.GetNumEventInfo();
            for (int iEventInfo = 0; iEventInfo < iNumEvent; ++iEventInfo)
            {
                EventInfo eventInfo = eventGroupInfo.GetEventInfo_byIndex(iEventInfo);
                if (eventInfo != null)
                {
                    if (eventInfo.GetEventName() == EventName) 
                    {
                        _ValidAnimEventCount++;
                    }
                }
            }

        }

    }
    public virtual void ReceiveAnimEvent()
    {
        // With two matching events, two calls bring the count to 0 and IsValidAnimEvent turns
        // false.
        _ValidAnimEventCount--;
        return;
    }
    public virtual bool IsValidAnimEvent() { return ((_ValidAnimEventCount == 0) ? false : true); }
    public override void OnDone() { AppInstance.Instance._GameEventManager.RemoveGameEvent(this); }
    protected virtual void Inner_OnDestroy() {}
    public virtual void OnEraseEffect() { }
    /// <summary>
    /// First detaches from the agent's action pattern, when there is one, then runs subclass
    /// cleanup through Inner_OnDestroy.
    /// </summary>
    public override void OnDestroy() 
    {
        if (_Character_Agent != null && _Character_Agent.GetAction_Pattern() != null)
        {
            _Character_Agent.GetAction_Pattern().RemoveGameEvent_GameEffect(this);
        }
        Inner_OnDestroy(); 
    }
    #endregion
}
