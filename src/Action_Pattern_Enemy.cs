/*
 * Drives an enemy character's motion and animation states each frame. Update advances whichever
 * timeline matches the current action-pattern key: the start-jump arch, the move toward the
 * arrival point, or one of two dying motions. A separate falling mode sinks and shrinks the object
 * until it is removed. The OnAnimPlay_* methods replace _ActionPattern with a fresh list of named
 * animation steps and start it with OnAnimationsPlay. Transformer and ArchGenerator done-callbacks
 * chain the stages: landing from the start jump builds and starts the move, arrival triggers
 * auto-destruction and the game mode's arrive handler, and dying stages advance with NextAnimPlay.
 * Action_Pattern_Enemy_Base loads the enemy animation table and forwards the base completion hooks
 * to OneAnimComplete and OnActionComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action_Pattern_Enemy : Action_Pattern
{
    /// <summary>
    /// Selects which dying motion Update_Die drives. With None, Update_Die moves nothing, so the
    /// character stays where it is while the die animations play.
    /// </summary>
    public enum eDyingActionPattern
    {
        eDyingActionPattern_None = 0,
        eDyingActionPattern_Arch_Dying,
        eDyingActionPattern_GlassBreak
    };

    protected bool _IsUsingGlassBreak = false;
    /// <summary>
    /// Set when a win is requested during the start jump, instead of interrupting it.
    /// OnDone_StartJump consumes the flag and plays the win once the jump lands.
    /// </summary>
    protected bool _DuringStartJump_Win = false;
    /// <summary>
    /// Set by OnFallingDown. While it is true, Update lowers and narrows the object every frame
    /// until it reaches y = -500, then removes the character.
    /// </summary>
    private   bool _IsFallingDown = false;    
    private Vector3 _OriginScale;
    
    /// <summary>
    /// Move timeline built by SetArrivePos. Its value is written to the character position only in
    /// the Move and Attack states, and its per-event and done callbacks drive the mid-route
    /// animation switch and the arrival.
    /// </summary>
    protected Transformer_Scalar3 _Move = new Transformer_Scalar3(Vector3.zero, false);
    /// <summary>
    /// Kept so that OnDone_StartJump can rebuild the move from the landing spot to the same
    /// destination.
    /// </summary>
    protected Vector3 _ArrivePos = Vector3.zero;
    
    protected eDyingActionPattern           _eDyingActionPattern = eDyingActionPattern.eDyingActionPattern_None;
    /// <summary>
    /// Reused for two stages of the glass-break death: the flight toward a point in front of the
    /// camera, then the slide down from there.
    /// </summary>
    protected Transformer_Scalar3           _Pos_GlassBreak = new Transformer_Scalar3(Vector3.zero);
    /// <summary>
    /// One-shot timer whose done-callback spawns the death particle. Update advances it every frame
    /// whatever the current state is.
    /// </summary>
    protected Transformer_Scalar            _Timer_ElapsedEffect = new Transformer_Scalar(0f);

    /// <summary>
    /// Animation key for moving. OnMoveAnimChange switches it to ANIM_MOVE02 halfway along the
    /// route, and OnStartJump sets it back.
    /// </summary>
    protected string               _MoveAnimName = "ANIM_MOVE";    
    /// <summary>
    /// Scale timeline for the start jump. OnStartJump rebuilds it to go from
    /// _EnemyStartJumpStartScale to 1 over _EnemyStartJumpTime.
    /// </summary>
    protected Transformer_Scalar _Scale_StartJump = new Transformer_Scalar(0.3f);
    protected ArchGenerator _ArchGenerator_StartJump = new ArchGenerator();
    protected ArchGenerator _ArchGenerator_Dying = new ArchGenerator();

    public Action_Pattern_Enemy()
    {

    }

    /// <summary>
    /// Runs after the base update. The falling mode is applied first, then the current pattern's
    /// motion, and finally the effect timer.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (_IsFallingDown && _Character != null)
        {
            Character_Enemy Character = (Character_Enemy)_Character;

            Vector3 vPos = Character.GetCharacterGameObject().transform.position;
            Vector3 vChangePos = vPos;
            Vector3 vScale = Character.GetCharacterGameObject().transform.localScale;

            // Falling ends at a fixed depth of -500. At that point the enemy manager removes the
            // character and the flag is cleared, so removal happens once.
            if (vChangePos.y <= -500f)
            {
                AppInstance.Instance._EnemyManager.RemoveCharacter(_Character);
                _IsFallingDown = false;
            }
            else
            {
                // The factor of 10 applies to the drop only. For example, with _fallingSpeed 5 and
                // a 0.02 s frame, y falls by 1 unit while x and z scale fall by _fallingScaleSpeed
                // × 0.02. The y scale is left unchanged.
                vChangePos.y -= GameInfo._fallingSpeed * Time.deltaTime * 10f;
                Character.GetCharacterGameObject().transform.position = vChangePos;

                vScale.x -= GameInfo._fallingScaleSpeed * Time.deltaTime;
                vScale.z -= GameInfo._fallingScaleSpeed * Time.deltaTime;

                Character.GetCharacterGameObject().transform.localScale = vScale;
            }            
        }

        // Attack reuses Update_Move, but OnAnimPlay_Attack pauses _Move, so the paused value keeps
        // being written back as the position. Stop, Win and PlayerAttack are not listed here, so
        // the character's position is not written by this code in those states.
        switch (_ActionPattern.Key)
        {
            case eActionPatternType.eActionPattern_StartJump:
                Update_StartJump();
                break;
            case eActionPatternType.eActionPattern_Move:
                Update_Move();
                break;
            case eActionPatternType.eActionPattern_Die:
                Update_Die();
                break;

            case eActionPatternType.eActionPattern_Attack:
                Update_Move();
                break;

        }
        // Scaled by the enemy game speed, like the arch and move timelines. Halving
        // _GameProcessSpeed_Enemy doubles the delay before the effect fires.
        _Timer_ElapsedEffect.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
    }

    /// <summary>
    /// The arch's timing is scaled by enemy game speed. The scale timeline grows the character as
    /// it flies so that it lands at full size.
    /// </summary>
    protected virtual void Update_StartJump()
    {        
        _ArchGenerator_StartJump.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
        Vector3 vPos = _ArchGenerator_StartJump.GetCurrPos();
        // A zero vector is treated as "no position yet", so a genuine position at the world origin
        // would also be skipped.
        if (vPos != Vector3.zero)
        {
            _Character.SetPosition_IgnoreHeight(vPos);
        }

        _Scale_StartJump.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
        float fScale = _Scale_StartJump.GetCurScalar();
        _Character.SetScale(fScale);
    }
        
    /// <summary>
    /// Writes the move timeline's current value to the character each frame.
    /// </summary>
    protected virtual void Update_Move()
    {
        _Move.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
        Vector3 vValue = _Move.GetCurScalar3();
        _Character.SetPosition(vValue);
    }

    /// <summary>
    /// A None pattern, or any value not listed, leaves the position alone.
    /// </summary>
    protected virtual void Update_Die()
    {
        switch(_eDyingActionPattern)
        {
            case eDyingActionPattern.eDyingActionPattern_Arch_Dying:
                Update_Arch_Dying();
                break;

            case eDyingActionPattern.eDyingActionPattern_GlassBreak:
                Update_GlassBreak();
                break;
        }        
    }
    

    protected virtual void Update_Arch_Dying()
    {
        _ArchGenerator_Dying.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
        Vector3 vPos = _ArchGenerator_Dying.GetCurrPos();
        if (vPos != Vector3.zero)
        {
            _Character.SetPosition_IgnoreHeight(vPos);
        }
    }

    protected virtual void Update_GlassBreak()
    {
        // Uses unscaled deltaTime, unlike the other timelines, so the glass-break flight and slide
        // ignore the enemy game speed.
        _Pos_GlassBreak.Update(Time.deltaTime);
        Vector3 vPos = _Pos_GlassBreak.GetCurScalar3();
        if (vPos != Vector3.zero)
        {
            _Character.SetPosition_IgnoreHeight(vPos);
        }
    }

    public virtual void SetMyselfHittingBall(BallObject ballObject)
    {

    }

    /// <summary>
    /// Rebuilds _Move as three keyframes, from the current position through the midpoint to the
    /// destination, with travel time = distance / speed. Example: at (0,0,0) with speed 2 and
    /// destination (0,0,10), the distance is 10 and the time is 5. Keys fall at 0 s (start), 2.5 s
    /// ((0,0,5), flagged true) and 5 s (destination). The timeline is left stopped; OnAnimPlay_Move
    /// starts it.
    /// </summary>
    public virtual void SetArrivePos(Vector3 vArrivePos)
    {
        _ArrivePos = vArrivePos;

        float fSpeed = ((Character_Enemy)_Character).GetSpeed();
        Vector3 vPos = _Character.GetPosition();

        float fDistance = Vector3.Distance(vPos, _ArrivePos);

        float fMoveTime = fDistance / fSpeed;

        Vector3 vCenterPos = vPos + (_ArrivePos - vPos) * 0.5f;

        Transformer_Scalar3 receiver = _Move;
        // Clears the old callbacks and keyframes and stops the timeline first, so that a previous
        // route's events are not mixed into the new one.
        receiver.OnResetCallback();
        receiver.OnResetEvent();
        receiver.OnStop();

        TransformerEvent_Scalar3 eventValue = null;
        eventValue = new TransformerEvent_Scalar3(0f, vPos, false);
        receiver.AddEvent(eventValue);
                
        // Only this middle key carries true as its payload. OnMoveAnimChange reacts to that flag
        // by switching to the second move animation and speeding up.
        eventValue = new TransformerEvent_Scalar3(fMoveTime * 0.5f, vCenterPos, true);
        receiver.AddEvent(eventValue);
                
        eventValue = new TransformerEvent_Scalar3(fMoveTime, _ArrivePos, false);
        receiver.AddEvent(eventValue);

        // The per-event callback watches for the midpoint flag, and the done callback handles
        // arrival at the destination.
        _Move.SetCallback(OnMoveAnimChange, OnDone_Arrive);
    }

    /// <summary>
    /// Starts the looping move animation and the _Move timeline. Does nothing if the character is
    /// missing, invisible or already dying, and a dying enemy is never put back into motion.
    /// </summary>
    public virtual void OnAnimPlay_Move()
    {
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;

        _PrevActionPatternType = _ActionPattern.Key;
        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
            return;

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Move, new List<Action_PatternInfo>());
                
        Action_PatternInfo newPattern = new Action_PatternInfo();
        newPattern._IsLoop = true;
        newPattern._AnimType = _MoveAnimName;
        _ActionPattern.Value.Add(newPattern);

        // The animation rate matches the enemy's speed change. For example, current 3 and original
        // 2 give 1.5 while OnAnimationsPlay starts the animation, after which the rate is restored
        // to 1.
        float fCurrSpeed = ((Character_Enemy)_Character).GetSpeed();
        float fOriginSpeed = ((Character_Enemy)_Character).GetOriginSpeed();
        _Character.SetAnimSpeed(fCurrSpeed / fOriginSpeed);
        OnAnimationsPlay();

        _Character.SetAnimSpeed(1f);

        _Move.OnPlay();
    }

    /// <summary>
    /// Plays the jump-start animation once and then loops the jump loop. Unlike the move, stop and
    /// win methods, it does not refuse to leave the Die state.
    /// </summary>
    public virtual void OnAnimPlay_StartJump()
    {
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;

        _PrevActionPatternType = _ActionPattern.Key;

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_StartJump, new List<Action_PatternInfo>());

        Action_PatternInfo newPattern = null;
        newPattern = new Action_PatternInfo();
        newPattern._IsLoop = false;
        newPattern._AnimType = "ANIM_JUMP_START";
        _ActionPattern.Value.Add(newPattern);

        newPattern = new Action_PatternInfo();
        newPattern._IsLoop = true;
        newPattern._AnimType = "ANIM_JUMP_LOOP";
        _ActionPattern.Value.Add(newPattern);

        OnAnimationsPlay();
    }

    /// <summary>
    /// Stops the move and picks the death animations. Flying deaths play start, then an idle loop,
    /// then either ANIM_DIE (arch) or a looping ANIM_DIE_GLASSBREAK. Any other death plays
    /// ANIM_DIE_ALONE and starts a 0.9 s effect timer. In every branch the enemy group's dead skill
    /// fires afterwards.
    /// </summary>
    public virtual void OnAnimPlay_Die(bool IsFlying, bool GlassBreak)
    {
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;
               
        _PrevActionPatternType = _ActionPattern.Key;

        _Move.OnStop();
        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Die, new List<Action_PatternInfo>());
        Action_PatternInfo newPattern = null;

        if (IsFlying && !GlassBreak)
        {            
            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = false;
            newPattern._AnimType = "ANIM_DIE_START";
            _ActionPattern.Value.Add(newPattern);

            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = true;
            newPattern._AnimType = "ANIM_DIE_IDLE";
            _ActionPattern.Value.Add(newPattern);
             
            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = false;
            newPattern._AnimType = "ANIM_DIE";
            _ActionPattern.Value.Add(newPattern);
        }
        
        else if(IsFlying && GlassBreak)
        {
            // In the glass-break sequence the last step loops, so it continues until
            // OnDone_GlassBreak and OnDone_GlassBreak_Slip advance it with NextAnimPlay.
            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = false;
            newPattern._AnimType = "ANIM_DIE_START";
            _ActionPattern.Value.Add(newPattern);

            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = true;
            newPattern._AnimType = "ANIM_DIE_IDLE";
            _ActionPattern.Value.Add(newPattern);

            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = true;
            newPattern._AnimType = "ANIM_DIE_GLASSBREAK";
            _ActionPattern.Value.Add(newPattern);
        }
        else
        {
            // A grounded death has a single step. The effect is timed here rather than in
            // OneAnimComplete, which only reacts to step index 1.
            newPattern = new Action_PatternInfo();
            newPattern._IsLoop = false;
            newPattern._AnimType = "ANIM_DIE_ALONE";
            _ActionPattern.Value.Add(newPattern);
                        
            _Timer_ElapsedEffect.OnResetCallback();
            _Timer_ElapsedEffect.OnResetEvent();
            _Timer_ElapsedEffect.OnStop();

            
            TransformerEvent_Scalar eventValue = null;
            // One keyframe at 0.9 s is enough, because only the done-callback matters; the scalar
            // value itself is unused.
            eventValue = new TransformerEvent_Scalar(0.9f, 0f);
            _Timer_ElapsedEffect.AddEvent(eventValue);            
            _Timer_ElapsedEffect.SetCallback(null, OnDone_ElapsedEffect);
                        
            _Timer_ElapsedEffect.OnPlay();
        }
        
        OnAnimationsPlay();

        Character_Enemy Character = _Character as Character_Enemy;
        Character.GetEnemyGroup().ActiveDeadSkill(Character, Character.GetEnemyDataInfo());
    }

    public virtual void OnAnimPlay_Damage()
    {
    }

    /// <summary>
    /// Plays the one-shot player-attack animation at a rate scaled by speed, freezes the move
    /// timeline, and plays sound entry 6 if the sound table has it. Dying enemies are ignored.
    /// </summary>
    public virtual void OnAnimPlay_PlayerAttack()
    {
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;

        _PrevActionPatternType = _ActionPattern.Key;
        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
            return;

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_PlayerAttack, new List<Action_PatternInfo>());

        Action_PatternInfo newPattern = new Action_PatternInfo();
        newPattern._IsLoop = false;
        newPattern._AnimType = "ANIM_PLAYER_ATTACK";
        _ActionPattern.Value.Add(newPattern);

        float fCurrSpeed = ((Character_Enemy)_Character).GetSpeed();
        float fOriginSpeed = ((Character_Enemy)_Character).GetOriginSpeed();
        _Character.SetAnimSpeed(fCurrSpeed / fOriginSpeed);
        OnAnimationsPlay();
        _Character.SetAnimSpeed(1f);

        _Move.OnPause();

        ExcelData_SoundInfo soundData = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(6);
            if (soundData != null)
            {
                AppInstance.Instance._SoundPlayer.EffSoundPlay(soundData._FileName);
            }
    }

    /// <summary>
    /// No attack animation at this level; Action_Pattern_Enemy_Base overrides this.
    /// </summary>
    public virtual void OnAnimPlay_Attack()
    {
        Debug.Log("No Ani");
    }

    public virtual void OnAnimPlay_Attack_ForInteraction()
    {
        ((Character_Enemy)_Character).OnActiveEffect_Attack();
    }

    /// <summary>
    /// Loops ANIM_STOP without pausing _Move. Because Update has no case for Stop, _Move is neither
    /// advanced nor applied while the enemy is stopped.
    /// </summary>
    public virtual void OnAnimPlay_Stop()
    {
       
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;
        
        _PrevActionPatternType = _ActionPattern.Key;
        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
            return;
        
        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Stop, new List<Action_PatternInfo>());

        Action_PatternInfo newPattern = null;
        newPattern = new Action_PatternInfo();
        newPattern._IsLoop = true;
        newPattern._AnimType = "ANIM_STOP";
        _ActionPattern.Value.Add(newPattern);

        OnAnimationsPlay();
    }

    /// <summary>
    /// If a start jump is in progress, the win is only recorded and replayed on landing. Otherwise
    /// it loops ANIM_WIN and freezes the move, unless the enemy is dying.
    /// </summary>
    public virtual void OnAnimPlay_Win()
    {
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;

        _PrevActionPatternType = _ActionPattern.Key;

        if(_PrevActionPatternType == eActionPatternType.eActionPattern_StartJump)
        {         
            _DuringStartJump_Win = true;
            return;
        }

        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
            return;

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Win, new List<Action_PatternInfo>());

        Action_PatternInfo newPattern = null;
        newPattern = new Action_PatternInfo();
        newPattern._IsLoop = true;
        newPattern._AnimType = "ANIM_WIN";
        _ActionPattern.Value.Add(newPattern);

        OnAnimationsPlay();

        _Move.OnPause();
    }

    /// <summary>
    /// This and the following hooks only log at this level; overrides supply the behaviour.
    /// </summary>
    public virtual void OnAnimPlay_Jump(Character_Enemy FrontCharacter)
    {
        Debug.Log("No Action");
    }

    public virtual void OnAnimPlay_Jump(float Height)
    {
        Debug.Log("No Action");
    }

    public virtual void OnAnim_JumpStop()
    {
        Debug.Log("No Anim");
    }

    public virtual void OnAnimPlay_Self_Defence()
    {
        Debug.Log("No Action");
    }

    public virtual void OnAnimPlay_Defence()
    {
        Debug.Log("No Action");
    }

    /// <summary>
    /// Aims the start-jump arch at a row in front of the background's minimum z. For example, with
    /// _EnemyPopupInterval 5 and Order 2 the reverse order is 3, so the landing z is min.z + 3 ×
    /// _EnemyInterval, at the starting x and at terrain height there.
    /// </summary>
    public virtual void OnStartJump(int Order)
    {        
        // Arch Generate              
        int iReverseOrder = GameDefine._EnemyPopupInterval - Order;
        Vector3 vStartPos = _Character.GetPosition();        
        Vector3 vMin = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMin();
        Vector3 vEndPos = new Vector3(vStartPos.x, 0f, vMin.z + GameDefine._EnemyInterval * iReverseOrder);
        vEndPos.y = Helper.GetLandScapeHeight(vEndPos.x, vEndPos.z);

        Character_Enemy Character = _Character as Character_Enemy;

        // The arch uses height factor 0.2 and is time-based, lasting _EnemyStartJumpTime. When it
        // ends, OnDone_StartJump starts the move.
        _ArchGenerator_StartJump = new ArchGenerator(vStartPos, vEndPos, 0.2f, ArchGenerator.eCalculateType.eCalculate_Time, GameDefine._EnemyStartJumpTime);
        _ArchGenerator_StartJump.OnStart();
        _ArchGenerator_StartJump.SetCallback(OnDone_StartJump);

        ExcelData_EnemyDataInfo EnemyDataInfo = ((Character_Enemy)_Character).GetEnemyDataInfo();

        // enemy Scaling
        _Scale_StartJump.OnStop();
        // Clears the previous jump's keyframes before adding new ones, so repeated jumps do not
        // accumulate events.
        _Scale_StartJump.OnResetCallback();
        _Scale_StartJump.OnResetEvent();

        TransformerEvent_Scalar eventValue = null;
        eventValue = new TransformerEvent_Scalar(0f, GameDefine._EnemyStartJumpStartScale);
        _Scale_StartJump.AddEvent(eventValue);

        eventValue = new TransformerEvent_Scalar(GameDefine._EnemyStartJumpTime, 1f);
        _Scale_StartJump.AddEvent(eventValue);
        _Scale_StartJump.OnPlay();

        _MoveAnimName = "ANIM_MOVE";
    }

    /// <summary>
    /// Runs when the start-jump arch lands. It either plays a win that was deferred during the
    /// jump, or builds the move from the landing spot and starts it, then enables the attack
    /// effect.
    /// </summary>
    public virtual void OnDone_StartJump(ArchGenerator archGenerator)
    {
        if(_DuringStartJump_Win)
        {       
            _DuringStartJump_Win = false;
            // Setting the key to None before calling OnAnimPlay_Win keeps that method from seeing
            // StartJump again and deferring the win a second time.
            _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_None, new List<Action_PatternInfo>());

            OnAnimPlay_Win();
            return;
        }
        
        // Must run before OnAnimPlay_Move, which starts _Move. The route is rebuilt from the
        // landed position to the stored destination.
        SetArrivePos(_ArrivePos);
        OnAnimPlay_Move();

        Character_Enemy Character = _Character as Character_Enemy;
        Character.SetEffect_Attack(true);        
    }

    /// <summary>
    /// Per-event callback of the move timeline. Only the midpoint key carries true. It switches the
    /// move animation name, raises the stored speed by 15% (for example 2 to 2.3), and restarts the
    /// animation only while still in the Move state. The route's keyframe times are not recomputed.
    /// </summary>
    public virtual void OnMoveAnimChange(int index, TransformerEvent eventValue)
    {
        if (eventValue._object != null)
        {
            bool bChange = (bool)eventValue._object;
            if (bChange)
            {
                _MoveAnimName = "ANIM_MOVE02";
                float fSpeed = ((Character_Enemy)_Character).GetSpeed();
                ((Character_Enemy)_Character).SetSpeed(fSpeed * 1.15f);

                if (_ActionPattern.Key == eActionPatternType.eActionPattern_Move)
                {
                    string strAnim = GetAnimation(_MoveAnimName);
                    ((Character_Enemy)_Character).AnimPlay(strAnim, true);
                }
            }
        }
    } 

    /// <summary>
    /// Called when the move timeline reaches the destination. The enemy auto-destructs first, and
    /// then the current game mode is told that this enemy arrived.
    /// </summary>
    public virtual void OnDone_Arrive(TransformerEvent eventValue)
    {
        Character_Player   Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        Character_Enemy    Enemy  = _Character as Character_Enemy;

        ((Character_Enemy)_Character).OnAutoDestruction();

        GameMode         currGameMode = AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode();
        currGameMode.OnEnemyArrive(_Character as Character_Enemy);
    }

    /// <summary>
    /// Spawns the death particle at the character's position at the moment the timer ends.
    /// </summary>
    public virtual void OnDone_ElapsedEffect(TransformerEvent eventValue)
    {
        AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Die01", _Character.GetPosition(), null);        
    }
    
    public virtual void OnDie_None()
    {                
        _eDyingActionPattern = eDyingActionPattern.eDyingActionPattern_None;
    }

    /// <summary>
    /// Throws the enemy along an arch away from the impact ball, using the controller's ball when
    /// none is recorded. The direction is flattened to the ground plane and normalized, so a ball
    /// at the same x and z gives a zero direction and the arch lands where it started. Distance,
    /// height factor and speed come from the normal or spin constants.
    /// </summary>
    public virtual void OnDie_Flying()
    {
        InGameController_Normal Controller = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;

        _eDyingActionPattern = eDyingActionPattern.eDyingActionPattern_Arch_Dying;

        BallObject ballObject = _Character.GetCurrentImpactBallObject();
        if(ballObject == null)
            ballObject = Controller.GetBallObject();
        Vector3 vBallObjPos = ballObject.GetPosition();
        Vector3 vCharPos = _Character.GetPosition();
        Vector3 vDirection = vCharPos - vBallObjPos;
        vDirection.y = 0f;
        vDirection.Normalize();

        float fJumpDistance = 0f;
        if (!Controller.IsSpinActive())
        {
            fJumpDistance = Random.Range(GameDefine._Ene_Die_Flying_Distance_Min, GameDefine._Ene_Die_Flying_Distance_Max);
        }
        else
        {
            fJumpDistance = Random.Range(GameDefine._Ene_Die_Flying_Distance_Min_Spin, GameDefine._Ene_Die_Flying_Distance_Max_Spin);
        }
        vDirection = vDirection * fJumpDistance;

        Vector3 vTargetPosition = vCharPos + vDirection;
        vTargetPosition.y = Helper.GetLandScapeHeight(vTargetPosition.x, vTargetPosition.z);

        if (!Controller.IsSpinActive())
        {
            // Speed is proportional to the thrown distance, so longer throws move faster. When the
            // arch completes, OnDone_ArchGenerator_Dying advances the animation.
            _ArchGenerator_Dying = new ArchGenerator(vCharPos, vTargetPosition, GameDefine._Ene_Die_Flying_Height_Rate, ArchGenerator.eCalculateType.eCalculate_Speed, fJumpDistance * GameDefine._Ene_Die_Flying_Speed);
        }
        else
        {
            _ArchGenerator_Dying = new ArchGenerator(vCharPos, vTargetPosition, GameDefine._Ene_Die_Flying_Height_Rate_Spin, ArchGenerator.eCalculateType.eCalculate_Speed, fJumpDistance * GameDefine._Ene_Die_Flying_Speed_Spin);
        }
        _ArchGenerator_Dying.OnStart();
        _ArchGenerator_Dying.SetCallback(OnDone_ArchGenerator_Dying);
    }

    /// <summary>
    /// Same arch as OnDie_Flying, but in a random ground direction drawn from a ±10 square instead
    /// of away from the ball.
    /// </summary>
    public virtual void OnDie_FlyingRandom()
    {
        InGameController_Normal Controller = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;

        _eDyingActionPattern = eDyingActionPattern.eDyingActionPattern_Arch_Dying;

        Vector3 vCharPos = _Character.GetPosition();
        float x = Random.Range(-10f, 10f);
        float z = Random.Range(-10f, 10f);
        Vector3 vDirection = new Vector3(x, 0, z);

        // A zero draw cannot be normalized to a direction, so a fixed fallback is used. Its y part
        // is harmless because the target's y is replaced by the terrain height.
        if (vDirection == new Vector3(0, 0, 0))
        {
            vDirection = new Vector3(0.2f, 0.5f, 0f);
        }

        vDirection.Normalize();

        float fJumpDistance = 0f;
        if (!Controller.IsSpinActive())
        {
            fJumpDistance = Random.Range(GameDefine._Ene_Die_Flying_Distance_Min, GameDefine._Ene_Die_Flying_Distance_Max);
        }
        else
        {
            fJumpDistance = Random.Range(GameDefine._Ene_Die_Flying_Distance_Min_Spin, GameDefine._Ene_Die_Flying_Distance_Max_Spin);
        }
        vDirection = vDirection * fJumpDistance;

        Vector3 vTargetPosition = vCharPos + vDirection;
        vTargetPosition.y = Helper.GetLandScapeHeight(vTargetPosition.x, vTargetPosition.z);

        if (!Controller.IsSpinActive())
        {
            _ArchGenerator_Dying = new ArchGenerator(vCharPos, vTargetPosition, GameDefine._Ene_Die_Flying_Height_Rate, ArchGenerator.eCalculateType.eCalculate_Speed, fJumpDistance * GameDefine._Ene_Die_Flying_Speed);
        }
        else
        {
            _ArchGenerator_Dying = new ArchGenerator(vCharPos, vTargetPosition, GameDefine._Ene_Die_Flying_Height_Rate_Spin, ArchGenerator.eCalculateType.eCalculate_Speed, fJumpDistance * GameDefine._Ene_Die_Flying_Speed_Spin);
        }
        _ArchGenerator_Dying.OnStart();
        _ArchGenerator_Dying.SetCallback(OnDone_ArchGenerator_Dying);
    }

    /// <summary>
    /// Flies the character to one cell of a 3×3 grid in front of the camera. Pos 1–3 give a
    /// positive offset along vDown, 7–9 a negative one and 4–6 a band around zero. Pos 1, 4 and 7
    /// give a negative offset along vLeft, 3, 6 and 9 a positive one, and 2, 5 and 8 a centred
    /// band. Any other Pos leaves both offsets at 0.
    /// </summary>
    public virtual void OnDie_FlyingBreak(int Pos)
    {
        _eDyingActionPattern = eDyingActionPattern.eDyingActionPattern_GlassBreak;

        Vector3 vCameraPos = Camera.main.transform.position;
        
        // These are the camera's rotated local axes: vRight is its +Z axis, vLeft its −X axis and
        // vDown its −Y axis.
        Vector3 vRight     = Camera.main.transform.rotation * new Vector3(0f, 0f, 1f);
        Vector3 vLeft      = Camera.main.transform.rotation * new Vector3(-1f, 0f, 0f);
        Vector3 vDown      = Camera.main.transform.rotation * new Vector3(0f, -1f, 0f);

        vRight.Normalize();
        vLeft.Normalize();
        vDown.Normalize();

        // Turns the character to face back along the camera's +Z axis, toward the camera.
        Quaternion q = Quaternion.LookRotation(-vRight);
        _Character.SetEulerAngle(q.eulerAngles);
                        
        float fFov      = Camera.main.fieldOfView;
        // Distances scale with 1 / tan(fov/2). For example, a 60° field of view gives tan 30° ≈
        // 0.577, so fWidth ≈ 121.2 and fHeight ≈ 285.8. A narrower view pushes the point farther
        // out and widens the offsets.
        float fRad      = Mathf.Tan(Mathf.Deg2Rad * fFov * 0.5f);
        float fWidth    = 70.0f  / fRad;
        float fHeight   = 165.0f / fRad;
        
        Vector3 vGlassPos = vCameraPos + (vRight * fHeight);
        float fXGap = 0f;
        float fYGap = 0f;

        // Vertical offsets are scaled by the screen's aspect ratio. For example, 1080 / 1920 =
        // 0.5625 on a landscape 1920×1080 screen.
        float fRatio = (float)Screen.height / (float)Screen.width;

        switch (Pos)
        {
            case 1:
                fXGap = Random.Range((fWidth * 0.66f), fWidth * 1.0f) * -1f;
                fYGap = Random.Range((fWidth * 0.66f) * fRatio, fWidth * 1.0f * fRatio);
                break;
            case 2:
                // Random.Range(0, 0.66w) − 0.33w spans about −0.33w to 0.33w, the centre band of
                // the grid.
                fXGap = Random.Range(0, (fWidth * 0.66f)) - (fWidth * 0.33f);
                fYGap = Random.Range((fWidth * 0.66f) * fRatio, fWidth * 1.0f * fRatio);
                break;
            case 3:
                fXGap = Random.Range((fWidth * 0.66f), fWidth * 1.0f);
                fYGap = Random.Range((fWidth * 0.66f) * fRatio, fWidth * 1.0f * fRatio);
                break;
            case 4:
                fXGap = Random.Range((fWidth * 0.66f), fWidth * 1.0f) * -1f;
                fYGap = Random.Range(0, (fWidth * 0.66f) * fRatio) - (fWidth * 0.33f) * fRatio;
                break;
            case 5:
                fXGap = Random.Range(0, (fWidth * 0.66f)) - (fWidth * 0.33f);
                fYGap = Random.Range(0, (fWidth * 0.66f) * fRatio) - (fWidth * 0.33f) * fRatio;
                break;
            case 6:
                fXGap = Random.Range((fWidth * 0.66f), fWidth * 1.0f);
                fYGap = Random.Range(0, (fWidth * 0.66f) * fRatio) - (fWidth * 0.33f) * fRatio;
                break;
            case 7:
                fXGap = Random.Range((fWidth * 0.66f), fWidth * 1.0f) * -1f;
                fYGap = Random.Range((fWidth * 0.66f) * fRatio, fWidth * 1.0f * fRatio) * -1f;
                break;
            case 8:
                fXGap = Random.Range(0, (fWidth * 0.66f)) - (fWidth * 0.33f);
                fYGap = Random.Range((fWidth * 0.66f) * fRatio, fWidth * 1.0f * fRatio) * -1f;
                break;
            case 9:
                fXGap = Random.Range((fWidth * 0.66f), fWidth * 1.0f);
                fYGap = Random.Range((fWidth * 0.66f) * fRatio, fWidth * 1.0f * fRatio) * -1f;
                break;
        }

        vGlassPos = vGlassPos + vLeft * fXGap + vDown * fYGap;

        // The flight to the glass point takes a random 0.5–0.8 s of unscaled time.
        float fTime = Random.Range(0.5f, 0.8f);


        
        // Two keyframes run from the current position to the glass point. At the end,
        // OnDone_GlassBreak starts the slide.
        TransformerEvent_Scalar3 eventValue = null;        
        eventValue = new TransformerEvent_Scalar3(0f, _Character.GetPosition());        
        _Pos_GlassBreak.AddEvent(eventValue);
        eventValue = new TransformerEvent_Scalar3(fTime, vGlassPos);
        _Pos_GlassBreak.AddEvent(eventValue);
        _Pos_GlassBreak.SetCallback(null, OnDone_GlassBreak);

        _Pos_GlassBreak.OnPlay();
    }

    /// <summary>
    /// Clearing the pattern stops Update_Die from writing the arch position any further, and the
    /// next death animation step plays.
    /// </summary>
    public virtual void OnDone_ArchGenerator_Dying(ArchGenerator archGenerator)
    {
        _eDyingActionPattern = eDyingActionPattern.eDyingActionPattern_None;

        NextAnimPlay(_Character, string.Empty);
    }

    /// <summary>
    /// Advances the glass-break animation, then reuses _Pos_GlassBreak for the slide. The character
    /// holds for 1 s, slides 80 units along the camera's down axis until 2.3 s, and holds until 2.8
    /// s. The dying pattern stays GlassBreak, so Update_GlassBreak keeps applying the slide.
    /// </summary>
    public virtual void OnDone_GlassBreak(TransformerEvent eventValue)
    {
        NextAnimPlay(_Character, string.Empty);

        Vector3 vDown    = Camera.main.transform.rotation * new Vector3(0f, -1f, 0f);

        vDown.Normalize();

        _Pos_GlassBreak.OnResetCallback();
        _Pos_GlassBreak.OnResetEvent();
        _Pos_GlassBreak.OnStop();

        // Every key is computed from one position read at this moment, so the hold keys equal the
        // current spot.
        TransformerEvent_Scalar3 eventvalue = null;        
        eventvalue = new TransformerEvent_Scalar3(0f, _Character.GetPosition());        
        _Pos_GlassBreak.AddEvent(eventvalue);
        eventvalue = new TransformerEvent_Scalar3(1f, _Character.GetPosition());
        _Pos_GlassBreak.AddEvent(eventvalue);
        eventvalue = new TransformerEvent_Scalar3(2.3f, _Character.GetPosition() + (vDown * 80f));
        _Pos_GlassBreak.AddEvent(eventvalue);
        eventvalue = new TransformerEvent_Scalar3(2.8f, _Character.GetPosition() + (vDown * 80f));
        _Pos_GlassBreak.AddEvent(eventvalue);
        _Pos_GlassBreak.SetCallback(OnDone_OneEvent_GlassBreak_Slip, OnDone_GlassBreak_Slip);

        _Pos_GlassBreak.OnPlay();
    }

    public virtual void OnDone_OneEvent_GlassBreak_Slip(int index, TransformerEvent eventValue)
    {
        // Spawns the death particle only for event index 3; the slide timeline adds four
        // keyframes.
        if (index == 3)
        {
            AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Die01", _Character.GetPosition(), null);            
        }
    }

    /// <summary>
    /// Advances the death animation once the slide has finished.
    /// </summary>
    public virtual void OnDone_GlassBreak_Slip(TransformerEvent eventValue)
    {
        NextAnimPlay(_Character, string.Empty);
    }

    /// <summary>
    /// Hides the shadow and switches on the falling mode that Update applies each frame until
    /// removal.
    /// </summary>
    public void OnFallingDown()
    {
        _Character.GetShadowObj().SetActive(false);
        _IsFallingDown = true;
    }

    /// <summary>
    /// While dying, completing animation step index 1 starts a 1 s effect timer that ends in the
    /// death particle. Glass-break deaths are excluded because the slide callback spawns that
    /// particle itself.
    /// </summary>
    protected virtual void OneAnimComplete(int AnimIndex)
    {
        switch (_ActionPattern.Key)
        {
            case eActionPatternType.eActionPattern_Die:
                {
                    if (AnimIndex == 1 && _eDyingActionPattern != eDyingActionPattern.eDyingActionPattern_GlassBreak)
                    {
                        _Timer_ElapsedEffect.OnResetCallback();
                        _Timer_ElapsedEffect.OnResetEvent();
                        _Timer_ElapsedEffect.OnStop();
                        
                        TransformerEvent_Scalar eventValue = null;
                        eventValue = new TransformerEvent_Scalar(1f, 0f);
                        _Timer_ElapsedEffect.AddEvent(eventValue);                      
                        _Timer_ElapsedEffect.SetCallback(null, OnDone_ElapsedEffect);
                        
                        _Timer_ElapsedEffect.OnPlay();
                    }
                }
                break;
            // Completing a step in the Stop state has no effect.
            case eActionPatternType.eActionPattern_Stop:
                {
                }
                break;
        }
    }

    /// <summary>
    /// When the whole Die pattern finishes, the enemy manager removes the character. A finished
    /// HurdleJump resumes moving unless the game is over.
    /// </summary>
    protected virtual void OnActionComplete(eActionPatternType eType)
    {
        switch (eType)
        {            
            case eActionPatternType.eActionPattern_Die:
                AppInstance.Instance._EnemyManager.RemoveCharacter(_Character);
                break;
            case eActionPatternType.eActionPattern_HurdleJump:                
                if (!GameInfo._IsGameOver)
                {
                    OnAnimPlay_Move();
                }
                break;
        }
    }
    
}

/// <summary>
/// Concrete enemy pattern. Its constructor loads the enemy animation table, and the base class's
/// completion hooks are forwarded to the shared handlers.
/// </summary>
public class Action_Pattern_Enemy_Base : Action_Pattern_Enemy
{    
    public Action_Pattern_Enemy_Base()
    {        
        _ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Enemy>();
    }

    /// <summary>
    /// Plays ANIM_PASSIVE_EFFECT once and pauses _Move. Because Update_Move still runs in the
    /// Attack state, the character is held at the paused point. Dying enemies are ignored.
    /// </summary>
    public override void OnAnimPlay_Attack()
    {
        if (_Character == null)
            return;

        if (_Character.IsVisible() == false)
            return;
        
        _PrevActionPatternType = _ActionPattern.Key;        
        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
            return;
        
        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Attack, new List<Action_PatternInfo>());

        Action_PatternInfo newPattern = null;
        newPattern = new Action_PatternInfo();
        newPattern._IsLoop = false;
        newPattern._AnimType = "ANIM_PASSIVE_EFFECT";
        _ActionPattern.Value.Add(newPattern);

        OnAnimationsPlay();

        _Move.OnPause();
    }

    /// <summary>
    /// Forwards each finished animation step to OneAnimComplete.
    /// </summary>
    protected override void OnDone_OneAnimation(int AnimIndex)
    {
        OneAnimComplete(AnimIndex);
    }

    /// <summary>
    /// Forwards the end of a whole pattern to OnActionComplete.
    /// </summary>
    protected override void OnDone_AnimPattern(eActionPatternType eType)
    {
        OnActionComplete(eType);
    }
}
