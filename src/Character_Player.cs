/*
 * Builds the playable hero from a hero table row and manages its stats, HP reactions and the walk
 * back to the stage start point. The constructor stores the row, finds particle data under the
 * same ID, attaches a player action pattern, creates an effect for each non-zero attack skill ID
 * and then fills stats from the row. Attack, spin and spin time read as a base value plus a
 * separately set effect bonus. SetCenterPointMove prepares a timed path and raises
 * _IsMove_CenterPoint. Inner_Update then moves the hero along it each frame until the chosen
 * completion callback plays an animation and clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character_Player : Character
{
    /// <summary>
    /// Hero table row passed to the constructor. ApplyCharacterStatus rereads HP, attack and spin
    /// values from it, so it must be set before that call.
    /// </summary>
    private ExcelData_HeroDataInfo _ExcelData_HeroDataInfo;
    /// <summary>
    /// Row found by the hero's _ID in the hero particle table. This class only stores it and
    /// returns it from GetParticleDataInfo.
    /// </summary>
    private ExcelData_HeroParticleDataInfo _ExcelData_HeroParticleDataInfo;
    /// <summary>
    /// True while the hero walks to the start point. Inner_Update moves the hero only while it is
    /// set, and each completion callback and SetCharacterCenterPos clear it.
    /// </summary>
    private bool _IsMove_CenterPoint = false;
    /// <summary>
    /// Base values only. The public properties add the matching Effect bonus when read.
    /// </summary>
    private float _SpinPoint = 0f;
    private float _SpintTime = 0f;
    //float 공격력
    private float _AttackPoint = 0f;

    /// <summary>
    /// Path animator that SetCenterPointMove replaces with a fresh one for every walk, starting
    /// from the hero's current position.
    /// </summary>
    private Transformer_Scalar3 _Move_CenterPoint = new Transformer_Scalar3(Vector3.zero);

    /// <summary>
    /// Attack effects created once in the constructor and switched on or off together by
    /// SetActive_Used_Skill_Attack.
    /// </summary>
    List<Used_Effect> _Used_Effect_AttackList = new List<Used_Effect>();


    public Character_Player(ExcelData_HeroDataInfo Info, uint LinkItemID)
    {
        _eCharacterType = eCharacterType.eCharacter_Player;
        _ExcelData_HeroDataInfo = Info;
        _ExcelData_HeroParticleDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_HeroParticleData>().FindItem(Info._ID);
        _OriginScale = Info._Scale;

        _Action_Pattern = new Action_Pattern_Player();
        _Action_Pattern.SetCharacter(this);

        // The count is captured once in i while k walks from 0. Zero IDs are skipped, each effect
        // gets an empty target list, and effects the manager returns as null are not kept.
        for (int i = _ExcelData_HeroDataInfo._AttackSkillList.Count, k = 0; k < i; k++ )
        {
            uint Value = _ExcelData_HeroDataInfo._AttackSkillList[k];
            if (Value != 0u)
            {
                ExcelData_EffectDataInfo EcelData_EffectDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Hero>().FindItem(Value);
                Used_Effect Used_Effect = AppInstance.Instance._Used_EffectManager.Used_Effect(this, new List<Character>(), EcelData_EffectDataInfo);
                if (Used_Effect != null)
                {
                    _Used_Effect_AttackList.Add(Used_Effect);
                }
            }
        }

        _ResourceID = Info._ResourceID;
        _LinkItemID = LinkItemID;
        // Runs last because it reads _ExcelData_HeroDataInfo, which is assigned above.
        ApplyCharacterStatus();
    }

    public float SpinPoint
    {
        get
        {
            // The getter adds the bonus but the setter stores only the base. With a base of 10 and
            // EffectSpinPoint of 2 this reads 12, and writing that 12 back would make it read 14.
            return _SpinPoint + EffectSpinPoint;
        }
        set
        {
            _SpinPoint = value;
        }
    }

    public float SpinTime
    {
        get
        {
            return _SpintTime + EffectSpinTime;
        }
        set
        {
            _SpintTime = value;
        }
    }

    public float AttackPoint
    {
        get
        {
            return _AttackPoint + EffectAttackPoint;
        }
        set
        {
            _AttackPoint = value;
        }
    }


    /// <summary>
    /// Bonus added on top of the base values. ApplyCharacterStatus does not reset it.
    /// </summary>
    public float EffectSpinPoint
    {
        get;
        set;
    }

    public float EffectSpinTime
    {
        get;
        set;
    }

        
    public float EffectAttackPoint
    {
        get;
        set;
    }

    public override void ApplyCharacterStatus()
    {
        // Refills HP to the table maximum and resets only the base stats; the Effect bonuses keep
        // their values.
        MaxHP = _ExcelData_HeroDataInfo._HP;
        CurrHP = MaxHP;
        AttackPoint = _ExcelData_HeroDataInfo._AttackValue;
        SpinPoint = _ExcelData_HeroDataInfo._SpinValue;
        SpinTime = _ExcelData_HeroDataInfo._SpinTime;
    }

    protected override void Inner_Update()
    {
        // Advances the path by the frame time and snaps the hero to the interpolated point.
        if (_IsMove_CenterPoint)
        {
            _Move_CenterPoint.Update(Time.deltaTime);

            Vector3 Value = _Move_CenterPoint.GetCurScalar3();
            SetPosition(Value);
        }
    }

    protected override void OnCharacterGameObjectComplete()
    {
        base.OnCharacterGameObjectComplete();

        float Scale = _ExcelData_HeroDataInfo._Scale;

        Vector3 Min;
        Vector3 Max;
        // Height comes from the model's y extent and radius from half its x extent, both times the
        // table scale. Bounds 2 wide and 3 tall with scale 1.5 give height 4.5 and radius 1.5.
        Helper.GetGameObjectMinMax(_CharacterGameObject, out Min, out Max);
        SetHeight((Max.y - Min.y) * Scale);
        SetRadius((Max.x - Min.x) * Scale * 0.5f);
        SetScale(Scale);

        // A 180 degree turn around y.
        SetEulerAngle(new Vector3(0f, 180f, 0f));


        SetBaseIdleAnimName("Idle01");
    }

    public override void SetVisible(bool IsVisible)
    {
        base.SetVisible(IsVisible);
    }

    /// <summary>
    /// Affects only the attached link items, not the hero's own visibility.
    /// </summary>
    public void SetVisible_LinkItem(bool IsVisible)
    {
        foreach(LinkItem Value in _LinkItemList)
        {
            Value.SetVisible(IsVisible);
        }
    }

    public void SetActive_Used_Skill_Attack(bool IsActive)
    {
        foreach (Used_Effect Value in _Used_Effect_AttackList)
        {
            Value.ActiveEffect(IsActive);
        }
    }



    public override void SetMaxHP(int maxHP)
    {
        base.SetMaxHP(maxHP);
        
    }

    public override void SetCurrHP(int HP)
    {
        base.SetCurrHP(HP);
    }

    /// <summary>
    /// Once the pattern is GameOver, HP is left unchanged and false is returned. Death and damage
    /// are handled only when the controller is InGameController_Normal. Otherwise the HP is stored
    /// and the method returns false.
    /// </summary>
    public override bool SetCurrHP(int HP, bool IsDamageMotion, eGameOverType eType)
    {
        bool IsDie = false;

        if (_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_GameOver)
        {
            SetCurrHP(HP);
            InGameController_Normal InGameController = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
            if (InGameController != null)
            {
                if (CurrHP <= 0)
                {
                    IsDie = true;
                    // The death type is passed on to the game mode; the hero's own pattern is not
                    // changed here.
                    AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode().OnPlayerDie(eType);
                }
                else if (IsDamageMotion)
                {
                    (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_Damage();
                    // The damage motion also stops movement through the controller.
                    InGameController.SetStopMove(true);
                }
            }
        }

        

        return IsDie;
    }

    /// <summary>
    /// Chooses which completion callback SetCenterPointMove attaches. Any other value, including
    /// the _Max entry, gets no callback from that method.
    /// </summary>
    public enum eCenterPointMove_AfterAction
    {
        eCenterPointMove_AfterAction_None,
        eCenterPointMove_AfterAction_Win,
        eCenterPointMove_AfterAction_BallSummon,

        eCenterPointMove_AfterAction_Max,
    }

    /// <summary>
    /// Places the hero at the stage start point right away with no animation, shows the ball and
    /// continues the game. The start point comes from the in-game scene, so that scene must be
    /// current (its one caller runs only while it is).
    /// </summary>
    public void SetCharacterCenterPos()
    {
        Vector3 PlayerStartPosByStgae = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetPlayerStartPos();

        AppInstance.Instance._CharacterManager.GetCharacter_Player().SetPosition(PlayerStartPosByStgae);
        AppInstance.Instance._CharacterManager.GetCharacter_Player().SetVisible(true);

        InGame InGame = AppInstance.Instance._SceneManager.GetScene_InGame();
        if (InGame != null)
        {            
            (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_Idle();

            InGameController_Normal IngameController = InGame.GetInGameController() as InGameController_Normal;
            IngameController.GetBallObject().SetVisible(true);
            // Clearing the flag stops Inner_Update from applying a walk that may still be in
            // progress.
            _IsMove_CenterPoint = false;

            InGame.OnInGameContinue();
        }
    }

    public void SetCenterPointMove(eCenterPointMove_AfterAction eAfterAction)
    {
        // Outside the in-game scene the call does nothing.
        if (AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
        {
            _Move_CenterPoint = new Transformer_Scalar3(GetPosition());
            Vector3 Value = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetPlayerStartPos();


            // The walk runs at a fixed speed, so the duration grows with distance: 720 units away
            // gives 720 / 360 = 2 seconds.
            float Speed = 360f;
            float Distance = Vector3.Distance(GetPosition(), Value);
            float Duration = Distance / Speed;
            TransformerEvent_Scalar3 Event = null;
            Event = new TransformerEvent_Scalar3(Duration, Value);
            _Move_CenterPoint.AddEvent(Event);

            if (eAfterAction == eCenterPointMove_AfterAction.eCenterPointMove_AfterAction_None)
            {
                _Move_CenterPoint.SetCallback(null, OnDone_Move_CenterPoint_None);
            }
            else if (eAfterAction == eCenterPointMove_AfterAction.eCenterPointMove_AfterAction_Win)
            {
                _Move_CenterPoint.SetCallback(null, OnDone_Move_CenterPoint_Win);
            }
            else if (eAfterAction == eCenterPointMove_AfterAction.eCenterPointMove_AfterAction_BallSummon)
            {
                _Move_CenterPoint.SetCallback(null, OnDone_Move_CenterPoint_BallSummon);
            }
            
            _Move_CenterPoint.OnPlay();


            // A hero at or to the right of the start point plays the R move animation, otherwise
            // the L one; both run at double animation speed.
            if (GetPosition().x >= Value.x)
            {
                (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_RMove_Immediate();
                SetCurrentAnimSpeed(2f);
            }
            else
            {
                (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_LMove_Immediate();
                SetCurrentAnimSpeed(2f);
            }

            // The flag is raised last, so movement begins on the next Inner_Update.
            _IsMove_CenterPoint = true;
        }
    }

    public bool IsMove_CenterPoint()
    {
        return _IsMove_CenterPoint;
    }

    /// <summary>
    /// Completion callbacks: each plays its animation and clears _IsMove_CenterPoint so
    /// Inner_Update stops moving the hero.
    /// </summary>
    public void OnDone_Move_CenterPoint_None(TransformerEvent eventValue)
    {
        (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_Idle();

        _IsMove_CenterPoint = false;
    }

    public void OnDone_Move_CenterPoint_Win(TransformerEvent eventValue)
    {
        (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_Win();

        _IsMove_CenterPoint = false;
    }

    /// <summary>
    /// Repeats SetCharacterCenterPos's idle, ball and continue steps once the walk ends, without
    /// the position snap.
    /// </summary>
    public void OnDone_Move_CenterPoint_BallSummon(TransformerEvent eventValue)
    {
        InGame InGame = AppInstance.Instance._SceneManager.GetScene_InGame();
        if (InGame != null)
        {
            (_Action_Pattern as Action_Pattern_Player).OnAnimPlay_Idle();

            InGameController_Normal IngameController = InGame.GetInGameController() as InGameController_Normal;
            IngameController.GetBallObject().SetVisible(true);
            _IsMove_CenterPoint = false;

            InGame.OnInGameContinue();
        }
    }

    public override void OnDone_AnimPattern(eActionPatternType eType)
    {
        // No pattern end triggers any action for the hero.
        switch(eType)
        {
            case eActionPatternType.eActionPattern_Attack:
                break;
            case eActionPatternType.eActionPattern_Damage:
                break;
        }
    }

    public ExcelData_HeroDataInfo GetHeroDataInfo()
    {
        return _ExcelData_HeroDataInfo;
    }

    public ExcelData_HeroParticleDataInfo GetParticleDataInfo()
    {
        return _ExcelData_HeroParticleDataInfo;
    }

    public void FallingDown()
    {
        // Only a hero in the Win pattern falls; in any other pattern the call does nothing.
        if (_Action_Pattern.GetActionPatternType() == eActionPatternType.eActionPattern_Win)
        {
            (_Action_Pattern as Action_Pattern_Player).OnFallingDown();
        }
    }
}
