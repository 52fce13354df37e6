/*
 * Runs one data-driven effect for an agent character. When switched on, it waits the appear delay,
 * creates the game event that matches the effect type, and hands it to the game event manager.
 * While it is kept, Update counts the keep time from the moment it appeared and then switches it
 * off, and switching off asks the event to erase its effect. SetEffectInfo must come before any
 * activation, because every path reads _EffectDataInfo.
 */
using UnityEngine;
using System.Collections.Generic;

//유즈드 이펙트.
public class Used_Effect {
    protected Character                                   _Character_Agent          = null;                 // 보유하고 있는 캐릭터.
    /// <summary>
    /// SetEffectInfo and SetTargetList store the caller's list itself, so later changes made by the
    /// caller show up here.
    /// </summary>
    protected List<Character>                           _Character_TargetList       = new List<Character>();     // 타켓인 캐릭터 리스트.
    protected ExcelData_EffectDataInfo                  _EffectDataInfo             = null;                     // 효과.
    protected bool                                      _IsActive                   = false;                    //발동이 되었는지.
    protected GameEvent_GameEffect                      _GameEvent_GameEffect;
    /// <summary>
    /// Passed only to the projectile event types: arch, arch range, guided missile, linear and
    /// three linear.
    /// </summary>
    protected bool                                      _IsImmediateExecute         = false;                    //즉시 실행
    protected bool                                      _IsAppear                   = false;                    // 등장 딜레이가 지나 이벤트가 실행되었는지.
    /// <summary>
    /// Restarted at appearance, so the keep time counts from there. Example: delay 1 and keep 3
    /// make the event run near 1 s and end near 4 s.
    /// </summary>
    protected float                                     _ElapsedTime                = 0.0f;                     // 등장 딜레이, 지속 시간 경과.

    public Used_Effect() 
    {
    }

    /// <summary>
    /// While active: runs the game event once _AppearDelay has passed, and ends the effect once
    /// _KeepTime has passed after that (-1 keeps it for ever).
    /// </summary>
    public virtual void Update()
    {
        if (_IsActive == false)
        {
            return;
        }

        _ElapsedTime += Time.deltaTime;
        if (_IsAppear == false)
        {
            if (_ElapsedTime >= _EffectDataInfo._AppearDelay)
            {
                ActiveEffect();
            }
        }
        else if (_EffectDataInfo._KeepTime >= 0.0f && _ElapsedTime >= _EffectDataInfo._KeepTime)
        {
            ActiveEffect(false);
        }
    }

    /// <summary>
    /// Sets agent, targets and data without activating; every later activation reads these.
    /// </summary>
    public void SetEffectInfo( Character Agent, List<Character> TargetList, ExcelData_EffectDataInfo EffectDataInfo )
    {
        _Character_Agent = Agent;
        _Character_TargetList = TargetList;
        _EffectDataInfo = EffectDataInfo;
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// On: the event runs at once, or after _AppearDelay in Update. Off: an effect that had
    /// appeared is erased.
    /// </summary>
    protected virtual void OnActive(bool IsActive)
    {
        if (IsActive)
        {
            _IsAppear = false;
            _ElapsedTime = 0.0f;
            if (_EffectDataInfo._AppearDelay <= 0.0f)
            {
                ActiveEffect();
            }
        }
        else if (_IsAppear)
        {
            EraseEffect();
        }
    }

    public virtual void SetTargetList(List<Character> TargetList)
    {
        _Character_TargetList = TargetList;
    }

    public virtual List<Character> GetTargetList()
    {
        return _Character_TargetList;
    }

    /// <summary>
    /// Skips the appear delay. Because it also sets the active flag, Update then counts down the
    /// keep time as usual.
    /// </summary>
    public virtual void OnceActiveEffect()
    {
        ActiveEffect();
    }

    /// <summary>
    /// Records the flag and switches the effect on or off through OnActive.
    /// </summary>
    public virtual void ActiveEffect(bool IsActive)
    {
        _IsActive = IsActive;

        OnActive(_IsActive);
    }

    /// <summary>
    /// Switched on and past its appear delay.
    /// </summary>
    public virtual bool IsActiveEffect()
    {
        return _IsActive && _IsAppear;
    }

    public virtual void SetImmediateExecute(bool IsImmediateExecute)
    {
        _IsImmediateExecute = IsImmediateExecute;
    }

    public virtual Character GetCharacter_Agent()
    {
        return _Character_Agent;
    }

    public ExcelData_EffectDataInfo GetEffectDataInfo()
    {
        return _EffectDataInfo;
    }

    /// <summary>
    /// Each call builds a new event and drops the reference to the previous one, so EraseEffect
    /// only reaches the latest event.
    /// </summary>
    protected void ActiveEffect()
    {
        _IsActive = true;
        _IsAppear = true;
        _ElapsedTime = 0.0f;
        _GameEvent_GameEffect = null;
        switch (_EffectDataInfo._eGameEffectType)
        {
            //Character         Any Time            Projectile
            case eGameEffectType.ArchProjectile_Attack:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Projectile_Arch_Attack(_Character_Agent, _EffectDataInfo, _IsImmediateExecute);
                }
                break;

            case eGameEffectType.ArchProjectile_RangeAttack:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Projectile_Arch_Range_Attack(_Character_Agent, _EffectDataInfo, _IsImmediateExecute);
                }
                break;

            case eGameEffectType.ArrowEntireLinearProjectile_Attack:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack(_Character_Agent, _EffectDataInfo);
                }
                break;

            case eGameEffectType.Enemy_Change_Gold:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Enemy_Change_Gold(_Character_Agent, _EffectDataInfo);
                }
                break;

            case eGameEffectType.Enemy_Self_Defence:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Enemy_Self_Defence(_Character_Agent, _EffectDataInfo);
                }
                break;

            case eGameEffectType.GuidedMissile_Attack://타겟이 존재할 경우에만 유도탄 발생.
                {
                    // With an empty target list no missile is made, but the effect still counts as
                    // appeared.
                    if (0 != _Character_TargetList.Count)
                    {
                        _GameEvent_GameEffect = new GameEvent_GameEffect_Projectile_GuidedMissile_Attack(_Character_Agent, _Character_TargetList[0], _EffectDataInfo, _IsImmediateExecute);
                    }
                }
                break;

            case eGameEffectType.LinearProjectile_Attack:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Projectile_Linear_Attack(_Character_Agent, _EffectDataInfo, _IsImmediateExecute);
                }
                break;

            case eGameEffectType.Stone_LostNotDamage:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Stone_LostNotDamage(_Character_Agent, _EffectDataInfo);
                }
                break;

            case eGameEffectType.ThreeLinearProjectile_Attack:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Projectile_ThreeLinear_Attack(_Character_Agent, _EffectDataInfo, _IsImmediateExecute);
                }
                break;

            case eGameEffectType.Value_Change:
                {
                    _GameEvent_GameEffect = new GameEvent_GameEffect_Value_Change(_Character_Agent, _EffectDataInfo);
                }
                break;

            default:
                {
                }
                // Unlisted types create no event, yet _IsActive and _IsAppear stay true.
                break;

        }

        if (  _GameEvent_GameEffect != null  )
        {
            AppInstance.Instance._GameEventManager.AddGameEvent(_GameEvent_GameEffect);
            // The event is given this effect only after it is queued with the manager.
            _GameEvent_GameEffect.SetUsed_Effect(this);
        }
    }

    /// <summary>
    /// Clears the flag and tells the event the last activation built, if any, to remove its effect.
    /// </summary>
    protected void EraseEffect()
    {
        _IsActive = false;
        _IsAppear = false;

        if(_GameEvent_GameEffect != null)
        {
            _GameEvent_GameEffect.OnEraseEffect();
        }
    }
}
