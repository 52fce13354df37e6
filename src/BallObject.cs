/*
 * Drives one ball. The constructor looks up its stats and model in the excel tables, loads the
 * hero's spin particle in a stopped state, and requests the model bundle. The bundle callback
 * builds the ball and its shadow plane, makes them visible and raises OnCompleteLoad. Nothing
 * moves by itself: the owner calls Update each frame, which rolls the ball along _Direction in the
 * Playing state or follows a respawn arch in the Respawn state. SetDirection fills the direction,
 * flags and spin axis that Update reads, Radius sizes the model, shadow and spin effect, and the
 * owner must call OnDestroy to free them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//공 오브젝트
public class BallObject
{
 //-------------------------------------------------------------------------
    public delegate void OnActionLoadComplete(BallObject ballObj);
    /// <summary>
    /// Raised with this ball by OnComplete_CreateBall, after the model and shadow exist and
    /// SetVisible(true) has run; nothing is raised while it is unset or if the asset is not found.
    /// </summary>
    public OnActionLoadComplete OnCompleteLoad { get; set; }
    
    //-------------------------------------------------------------------------
    //User call only.
    //-------------------------------------------------------------------------
    public GameObject _GameObject_Ball { get; private set; }        
    //-------------------------------------------------------------------------
    //ball type id
	public enum eBallDirType
	{
        /// <summary>
        /// Bit values combined by SetDirection into one horizontal bit and one vertical bit.
        /// Example: a direction of (0.5, 0, -1) gives Left (4) plus Up (1), so 5.
        /// </summary>
        eBallDir_Up=1<<0,
        eBallDir_Down = 1 << 1,
        eBallDir_Left = 1 << 2,
        eBallDir_Right = 1 << 3,
    }

    /// <summary>
    /// Update acts only on Playing (rolling) and Respawn (arch flight); in every other state the
    /// ball stays where it is. SetBallState does extra setup only for Respawn.
    /// </summary>
    public enum eBallState
    {
        eBallState_Ready,
        eBallState_Playing,
        eBallState_Pause,
        eBallState_Grabbed,
        eBallState_Respawn,
        eBallState_End,
    }

    private ExcelData_BallDataInfo                  _ExcelData_BallDataInfo                 = null;                     //엑셀 공 데이터의 참조 정보.
    private ExcelData_ResourceDataInfo              _ExcelData_ResourceDataInfo             = null;                     //엑셀 리소스 데이터의 참조 정보.
    /// <summary>
    /// Spin particle of the selected hero. It is loaded stopped, then played by ActiveSpinEffect,
    /// or by SetVisible while spin is active.
    /// </summary>
    private ParticleInfo                            _FX_EffectParticle_Cri                 = null;                  


    /// <summary>
    /// Plane placed one unit above the terrain under the ball, whatever height the ball itself has.
    /// </summary>
    private GameObject                              _GameObject_Shadow                      = null;

    private string                                  _DamageEffectFileName                   = string.Empty;             //이 공에 관계된 이펙트 파일 리스트.

    /// <summary>
    /// Set by SetVisible; SetPosition moves the spin effect only while this is true.
    /// </summary>
    private bool                                    _IsVisible                              = false;                    //공이 보이는지.
    private bool                                    _IsMain                                 = false;                    //클릭했을 때 나오는 공은 메인이 되고 연이어 두번 클릭하면 또 또 끊어짐.

    /// <summary>
    /// Position before the latest Playing step, taken in Update before the move.
    /// </summary>
    private Vector3                                 _PrevPosition                           = Vector3.zero;             //바로 전에 위치.

    /// <summary>
    /// In the Playing state this is normalized and then multiplied by the touch scalar every frame,
    /// so its length equals the current scalar instead of growing from frame to frame.
    /// </summary>
    private Vector3                                 _Direction                              = Vector3.zero;             //방향.
    /// <summary>
    /// Spin axis, the cross product of the flattened direction and world down, recomputed by
    /// SetDirection.
    /// </summary>
    private Vector3                                 _AxisRotation                           = Vector3.zero;             //회전할 축.
    /// <summary>
    /// Multiplied by frame time and game speed to get each frame's rotation; during Respawn only a
    /// fifth of it is used.
    /// </summary>
    private float                                   _BallRotationSpeed                      = 45.0f;                    //공이 회전하는 스피드.

    private float                                   _AttackPoint                            = 0.0f;                     //공격력.
    
    /// <summary>
    /// Starts at 1.0, and OnPlayerTouch runs a sequence on it; Update advances it and multiplies
    /// the result into the movement speed.
    /// </summary>
    private Transformer_Scalar                      _PlayerTouchIncreaseSpeed               = new Transformer_Scalar(1.0f);

    private float                                   _BallSpeed                              = 0.0f;                     //공의 이동 스피드.
    private float                                   _EffectAttackPoint                      = 0.0f;
    /// <summary>
    /// Extra speed from the spin effect; ActiveSpinEffect sets it and EraseSpinEffect puts it back
    /// to zero.
    /// </summary>
    private float                                   _EffectStoneSpeed                       = 0.0f;                     //이펙트로 인해 움직이는 공의 속도.

    public float AttackPoint {
        get {
            return _AttackPoint + _EffectAttackPoint;
        }
    }

    private bool                                        _IsSpinActive                       = false;

    /// <summary>
    /// Holds each character once, because AddHitingCharacter skips characters already in the list.
    /// </summary>
    List<Character>                                     _HitingEnemyList                    = new List<Character>();            //공과 접촉한 적 리스트.

    private int                                         _BallDirType                        = 0;                                //공의 방향 타입.

    private eBallState                                  _eBallState                         = eBallState.eBallState_Ready;      //공의 로직 상태.
    /// <summary>
    /// Replaced by a new arch each time the Respawn state is set; the default one is only a
    /// placeholder until then.
    /// </summary>
    protected ArchGenerator                             _ArchGenerator_Respawn              = new ArchGenerator();

    private float                                       _Radius                             = 1.0f;
    /// <summary>
    /// Multiplier on _Radius. Example: excel scale 10 gives _Radius 5, and an effect radius of 1.5
    /// makes Radius 7.5 and the model scale 15.
    /// </summary>
    private float                                       _EffectRadius                       = 1.0f;

    public float Radius 
    { 
        get 
        { 
            return _Radius * _EffectRadius; 
        } 
    }

    /// <summary>
    /// Movement speed used by Update: the base speed plus the spin bonus.
    /// </summary>
    public float StoneSpeed 
    { 
        get 
        {
            return _BallSpeed + _EffectStoneSpeed;
        }
    }

    //-------------------------------------------------------------------------------
    public BallObject(uint BallID)
    {
        // 엑셀의 공 정보 확인.
        _ExcelData_BallDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_BallData>().FindItem(BallID);

        _BallSpeed = _ExcelData_BallDataInfo._Speed; //선적재 작업이므로 현재는 임의의 값.

        //엑셀 리소스 참조.
        _ExcelData_ResourceDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>().FindResourceDataInfo(_ExcelData_BallDataInfo._ModelResourceID);

        //공을 모델 생성.
        AssetBundleBlock assetBlock;
        // When Begin returns false, the model file is requested inside the same Begin/End bracket.
        // In either case OnComplete_CreateBall is registered on the block before End.
        if (false == AppInstance.Instance._AssetBundleLoadManager.Begin(out assetBlock, "Ignore"))
        {
            AppInstance.Instance._AssetBundleLoadManager.LoadAssetBundleFile( _ExcelData_ResourceDataInfo._FilePath, _ExcelData_ResourceDataInfo._FileName, "FBX", _ExcelData_ResourceDataInfo._Version);
        }
        assetBlock.AddCallback(OnComplete_CreateBall);
        AppInstance.Instance._AssetBundleLoadManager.End();

        ExcelData_HeroDataInfo HeroData = AppInstance.Instance._MyInfo.GetSelectHeroExcelDataInfo();
        ExcelData_HeroParticleDataInfo EffectData = ExcelDataManager.Instance.GetExcelData<ExcelData_HeroParticleData>().FindItem(HeroData._ID);

        // The spin particle comes from the selected hero's particle row rather than from the ball
        // data; it is stopped at once so it only appears through ActiveSpinEffect or SetVisible.
        _FX_EffectParticle_Cri = AppInstance.Instance._ParticleManager.LoadParticleSystem(EffectData._BallCriEffect, Vector3.zero, null);
        _FX_EffectParticle_Cri.OnStop();

        ApplyBallStatus();
    }

    /// <summary>
    /// Resets attack, radius and base speed to the excel values, overwriting any SetBallSpeed
    /// value. The effect values (_EffectAttackPoint, _EffectRadius, _EffectStoneSpeed) are left
    /// alone.
    /// </summary>
    public void ApplyBallStatus()
    {
        _AttackPoint    = _ExcelData_BallDataInfo._AttackValue;
        _Radius         = _ExcelData_BallDataInfo._Scale * 0.5f;
        _BallSpeed      = _ExcelData_BallDataInfo._Speed; //선적재 작업이므로 현재는 임의의 값.
    }

    public void OnComplete_CreateBall(AssetBundleBlock assetBundleBlock)
    {
        // If the asset is missing, the ball, the shadow, the visibility change and OnCompleteLoad
        // are all skipped, and GetPosition keeps returning its (-1,-1,-1) fallback.
        UnityEngine.Object assetObject = assetBundleBlock.FindAsset(_ExcelData_ResourceDataInfo._FilePath, _ExcelData_ResourceDataInfo._FileName);
        if(assetObject != null)
        {
            ApplyBallStatus();

            _GameObject_Ball = (UnityEngine.Object.Instantiate(assetObject) as GameObject);

            // Scale equals the diameter, so a radius of 7.5 gives a uniform scale of 15.
            _GameObject_Ball.transform.localScale = new Vector3( Radius * 2.0f, Radius * 2.0f, Radius*2.0f); //스케일 값 적용.

            //Apply Shader.
            MeshRenderer renderer = _GameObject_Ball.GetComponentInChildren<MeshRenderer>();
            // sharedMaterial is shared, so the shader swap reaches every renderer that uses the
            // same material.
            renderer.sharedMaterial.shader = Shader.Find( GameDefine._CommonShaderName );

            //shadow 그리기.
            _GameObject_Shadow = Helper.CreatePlane("Object/textures/", "Shadow", "Particles/Alpha Blended");
            _GameObject_Shadow.transform.localScale = new Vector3(Radius * 2.0f, Radius * 2.0f, Radius * 2.0f);
			
            // 버텍스 별로 색상을 넣어준다.
            Color[] colors = new Color[4];
            // Every corner is white at half alpha, which makes the shadow texture half
            // transparent.
            colors[0] = new Color(1, 1, 1, 0.5f);
            colors[1] = new Color(1, 1, 1, 0.5f);
            colors[2] = new Color(1, 1, 1, 0.5f);
            colors[3] = new Color(1, 1, 1, 0.5f);
            
            MeshFilter filter = _GameObject_Shadow.GetComponent<MeshFilter>();
            filter.mesh.colors = colors;

            // Besides showing the objects, this places the ball in front of the player and may
            // start the appear effect, so it must come after the shadow is created.
            SetVisible(true);

            if(OnCompleteLoad != null)
            {
                OnCompleteLoad(this);
            }
            
            //인게임 선적재.
            if (AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
            {
                AppInstance.Instance._SceneManager.GetScene_InGame().LoadingComplete_AssetBundle(eInGameStartAssetBundleType.eInGameStartAssetBundle_Ball);
            }
        }   
    }

    /// <summary>
    /// Must be called by the owner each frame; the time step is scaled by
    /// GameInfo._GameProcessSpeed_Ball.
    /// </summary>
    public void Update()
    {
        if(_eBallState == eBallState.eBallState_Playing)
        {
            _PlayerTouchIncreaseSpeed.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Ball);
            float fScalar = _PlayerTouchIncreaseSpeed.GetCurScalar();

            _PrevPosition = GetPosition();

            Vector3 vMove = _PrevPosition;
            
            _Direction.Normalize();
            _Direction = _Direction * fScalar;

            // Example: scalar 1, StoneSpeed 100 and a 0.02 s frame move the ball 2 units;
            // SetPosition with true then puts it on the terrain.
            vMove += _Direction * Time.deltaTime * StoneSpeed;

            SetPosition(vMove, true);
            
            if (_GameObject_Ball != null)
            {
                _GameObject_Ball.transform.RotateAround(_AxisRotation, Time.deltaTime * _BallRotationSpeed * GameInfo._GameProcessSpeed_Ball);
            }
        }
        else if (_eBallState == eBallState.eBallState_Respawn)
        {
            _ArchGenerator_Respawn.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Ball);
            Vector3 vPos = _ArchGenerator_Respawn.GetCurrPos();
            
            // false keeps the arch's own height instead of snapping to the terrain.
            SetPosition(vPos, false);
            _GameObject_Ball.transform.RotateAround(_AxisRotation, Time.deltaTime * _BallRotationSpeed * GameInfo._GameProcessSpeed_Ball * 0.2f);
        }
    }

    /// <summary>
    /// Toggles the model, shadow and spin particle together. On every call, hiding included, a
    /// present player also moves the ball in front of them.
    /// </summary>
    public void SetVisible(bool IsVisible)
    {
        _IsVisible = IsVisible;

        if (_GameObject_Ball != null)
        {
            _GameObject_Ball.SetActive(IsVisible);
            _GameObject_Shadow.SetActive(IsVisible);
        }

        // The spin particle plays only when the ball is shown and spin is active; every other case
        // stops it.
        if (_FX_EffectParticle_Cri != null)
        {
            if (IsVisible == true && _IsSpinActive == true)
                _FX_EffectParticle_Cri.OnPlay();
            else
                _FX_EffectParticle_Cri.OnStop();
        }

        Character_Player PlayerCharacter = AppInstance.Instance._CharacterManager.GetCharacter_Player();

        Vector3 vPos = Vector3.zero;
        if (PlayerCharacter != null)
        {
            //숏아크 효과일 때는 플레이어 캐릭터의 Position의 위치를 잡아줌.
            InGameController_Normal inGameController_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;

            Player_Around pAround = inGameController_Normal.GetPlayer_Around();

            vPos = PlayerCharacter.GetPosition();
            // Places the ball just short of touching the player's around effect. Example: Radius 5
            // and an around radius of 10 move z back by 15.15.
            vPos.z -= Radius * 1.01f + pAround.GetRadius() * 1.01f;      //플레이어에게 겹치기 직전으로 위치 잡아줌~
            vPos.y = (Radius*0.6f);

            // The default landscape mode replaces the y just set with terrain height plus 1.1
            // times Radius.
            SetPosition(vPos);
        }

        // Only the main ball in the Ready state gets the appear effect. The shadow stays hidden
        // until that effect calls OnDone_AppearEffect.
        if(_IsMain == true && IsVisible == true)
        {
            if(_eBallState == eBallState.eBallState_Ready)  //준비 상태이면 공 나타나는 이펙트 생성.
            {
                // When there is no player, vPos is still zero, so the effect spawns above the
                // origin.
                vPos.y = Helper.GetLandScapeHeight(vPos.x, vPos.z) + 1.0f;

                ParticleInfo particleInfo = AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Stone_Appear", vPos, null);
                particleInfo.SetScale(_ExcelData_BallDataInfo._Scale);

                particleInfo.SetCallback(OnDone_AppearEffect);

                _GameObject_Shadow.SetActive(false);
            }
        }
    }

    public bool IsVisible()
    {
        return _IsVisible;
    }

    public void OnDone_AppearEffect(ParticleInfo particleInfo)
    {
        if(_GameObject_Shadow != null)
        {
            _GameObject_Shadow.SetActive(true);
        }
    }

    public void SetMain()
    {
        _IsMain = true;
    }

    public bool IsMain()
    {
        return _IsMain;
    }
    public void AddHitingCharacter(Character character)
    {
        if (_HitingEnemyList.Contains(character) == false)
            _HitingEnemyList.Add(character);
    }

    public bool IsHitingCharacter(Character character)
    {
        return _HitingEnemyList.Contains(character);
    }

    public int GetNumHitingCharacter()
    {
        return _HitingEnemyList.Count;
    }

    public void RemoveHitingCharacter(Character character)
    {
        if (true == _HitingEnemyList.Contains(character))
            _HitingEnemyList.Remove(character);
    }

    public void RemoveHitingCharacterAll()
    {
        _HitingEnemyList.Clear();
    }
    
    /// <summary>
    /// Only Respawn does extra work: it builds an arch from high above and ahead of the player down
    /// to the terrain behind the player.
    /// </summary>
    public void SetBallState(eBallState State)
    {
        _eBallState = State;

        switch (_eBallState)
        {
            case eBallState.eBallState_Ready:
            case eBallState.eBallState_Playing:
            default:
                break;

            case eBallState.eBallState_Respawn:
                {
                    Character_Player Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
                    InGameBackGround BackGround = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround();

                    float fPlus = 0.0f;
                    // The integer Range excludes 2, so 0 and 1 each come up half the time. The
                    // side offset is then 0.3 to 1.5 units either left or right, never near zero.
                    int nRandom = UnityEngine.Random.Range(0, 2);

                    if (nRandom == 0)
                    {
                        fPlus = UnityEngine.Random.Range(0.3f, 1.5f);
                    }
                    else
                    {
                        fPlus = UnityEngine.Random.Range(-1.5f, -0.3f);
                    }

                    Vector3 vMax = BackGround.GetMax();
                    Vector3 vMin = BackGround.GetMin();

                    Vector3 vPlayerPosition = Player.GetPosition();

                    Vector3 vStart = vPlayerPosition;
                    vStart.y = Helper.GetLandScapeHeight(vStart.x, vStart.z) + 100.0f;

                    vStart.z += 300.0f;

                    float fRandomFinal = UnityEngine.Random.Range(-100, 350);

                    Vector3 vEnd = vPlayerPosition;
                    vEnd.x += fPlus;
                    vEnd.z -= 150.0f;
                    vEnd.y = Helper.GetLandScapeHeight(vEnd.x, vEnd.z);        //게임시작하기 전에 공 리스폰되는 컷씬이 나오지 않도록 수정함.

                    // The arch runs at the base speed without the spin bonus; its completion moves
                    // the ball to Playing through OnDone_ArchGenerator_Respawn.
                    _ArchGenerator_Respawn = new ArchGenerator(vStart, vEnd, 0.2f, ArchGenerator.eCalculateType.eCalculate_Speed, _BallSpeed);
                    _ArchGenerator_Respawn.OnStart();

                    _ArchGenerator_Respawn.SetCallback(OnDone_ArchGenerator_Respawn);

                    // Example: a player at z 0 gives a start at z 300 and an end at z -150, so the
                    // direction is mostly -z, and SetDirection sets the Up bit.
                    _Direction = vEnd - vStart;

                    _Direction.Normalize();
                    SetDirection(_Direction);
                }
                break;
        }
    }

    /// <summary>
    /// The state is switched to Playing before the controller is told, so the controller already
    /// sees a moving ball.
    /// </summary>
    public void OnDone_ArchGenerator_Respawn(ArchGenerator archGenerator)
    {
        SetBallState(eBallState.eBallState_Playing);

        //리스폰이 끝나면, InGameController_Normal의 OnDone_BallRespawn 콜백 함수 호출.
        InGameController_Normal inGameController_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
        inGameController_Normal.OnDone_BallRespawn();        
    }

    public eBallState GetBallState()
    {
        return _eBallState;
    }

    /// <summary>
    /// Changes only the base speed. ApplyBallStatus overwrites it, and a running spin bonus keeps
    /// the value it got in ActiveSpinEffect.
    /// </summary>
    public void SetBallSpeed(float Speed)
    {
        _BallSpeed = Speed;
    }

    public float GetBallSpeed()
    {
        return _BallSpeed;
    }

    public void SetBallRotationSpeed(float Speed)
    {
        _BallRotationSpeed = Speed;
    }

    /// <summary>
    /// Flattens y but does not normalize, since Update normalizes. Example: (0,0,1) yields axis
    /// (1,0,0); a zero vector yields a zero axis.
    /// </summary>
    public void SetDirection( Vector3 vDirection )
    {
        _Direction = vDirection;
        _Direction.y = 0;

        _BallDirType = 0;


        // Zero counts as the non-negative side: x of 0 sets Left, and z of 0 sets Down.
        if( 0.0f <= _Direction.x )
        {
            _BallDirType += (int)eBallDirType.eBallDir_Left;
        }
        else
        {
            _BallDirType += (int)eBallDirType.eBallDir_Right;
        }


        if (0.0f <= _Direction.z)
        {
            _BallDirType += (int)eBallDirType.eBallDir_Down;
        }
        else
        {
            _BallDirType += (int)eBallDirType.eBallDir_Up;
        }

        _AxisRotation = Vector3.Cross(_Direction, new Vector3(0.0f, -1.0f, 0.0f));
    }

    /// <summary>
    /// Clears any running sequence and queues two events, built from (0, the max value) and (the
    /// duration constant, 1.0), then plays them. Update reads the resulting scalar each Playing
    /// frame.
    /// </summary>
    public void OnPlayerTouch()
    {
        _PlayerTouchIncreaseSpeed.OnStop();
        _PlayerTouchIncreaseSpeed.OnResetCallback();
        _PlayerTouchIncreaseSpeed.OnResetEvent();

        TransformerEvent_Scalar transformer = null;

        transformer = new TransformerEvent_Scalar(0.0f, GameDefine._PlayerTouchIncreaseBallSpeedMaxValue);
        _PlayerTouchIncreaseSpeed.AddEvent(transformer);

        transformer = new TransformerEvent_Scalar(GameDefine._PlayerTouchIncreaseBallSpeedDuaring, 1.0f);
        _PlayerTouchIncreaseSpeed.AddEvent(transformer);



        _PlayerTouchIncreaseSpeed.OnPlay();
    }

    public Vector3 GetDirection()
    {
        return _Direction;
    }

    public int GetBallDirType()
    {
        return _BallDirType;
    }

    /// <summary>
    /// Bonus speed is base times both multipliers. Example: base 100, multiple 0.5, score 2 add
    /// 100, so StoneSpeed becomes 200. The particle is restarted at the ball's diameter.
    /// </summary>
    public void ActiveSpinEffect(string CriEffectFileName)
    {
        _IsSpinActive = true;

        _FX_EffectParticle_Cri.OnStop();

        _FX_EffectParticle_Cri.SetScale( Radius * 2.0f );
        _FX_EffectParticle_Cri.OnPlay();

        _EffectStoneSpeed = _BallSpeed * GameDefine._SpinBallSpeedMultiple * GameInfo._SpinMultiplyScore;
    }

    public void EraseSpinEffect()
    {
        _IsSpinActive = false;
        _FX_EffectParticle_Cri.OnStop();

        _EffectStoneSpeed = 0.0f;
    }

    public void SetDamageEffectFileName(string DamageEffectFileName)
    {
        _DamageEffectFileName = DamageEffectFileName;
    }
    
    public string GetDamageEffectFileName()
    {
        return _DamageEffectFileName;
    }

    public void SetEffectAttackPoint(float AttackPoint)
    {
        _EffectAttackPoint = AttackPoint;
    }
  
    /// <summary>
    /// Rescales the model, shadow and, only while spin is active, the spin particle to the new
    /// diameter.
    /// </summary>
    public void SetEffectRadius(float radius)
    {
        _EffectRadius = radius;

        if (_GameObject_Ball != null)
        {
            _GameObject_Ball.transform.localScale = new Vector3(Radius * 2.0f, Radius * 2.0f, Radius * 2.0f);
        }

        if (_GameObject_Shadow != null)
        {
            _GameObject_Shadow.transform.localScale = new Vector3(Radius * 2.0f, Radius * 2.0f, Radius * 2.0f);
        }

        if (_FX_EffectParticle_Cri != null && _IsSpinActive == true)
        {
            _FX_EffectParticle_Cri.SetScale(Radius*2.0f);
        }
    }

    /// <summary>
    /// With landscape on, y becomes terrain height plus 1.1 times Radius. Example: terrain 2 and
    /// Radius 5 give 7.5.
    /// </summary>
    public void SetPosition(Vector3 vPos, bool IsLandScape = true)
    {
        float fPosY = Helper.GetLandScapeHeight(vPos.x, vPos.z);
        if (IsLandScape == true)
        {
            vPos.y = fPosY + Radius * 1.1f;
        }
        
        if (_GameObject_Ball != null)
        {
            _GameObject_Ball.transform.position = vPos;
        }

        if (_FX_EffectParticle_Cri != null && IsVisible() == true)
        {
            _FX_EffectParticle_Cri.SetPosition(vPos);
        }

        if (_GameObject_Shadow != null)
        {
            Vector3 vShadowPos = new Vector3(vPos.x, fPosY + 1.0f, vPos.z );
            
            _GameObject_Shadow.transform.position = vShadowPos;
        }
    }

    public Vector3 GetPosition()
    {
        if (_GameObject_Ball != null)
        {
            return _GameObject_Ball.transform.position;
        }
        
        // Returned when the model is not loaded; Update stores it as the previous position in that
        // case.
        return new Vector3(-1,-1,-1);
    }

    public Vector3 GetPrevPosition()
    {
        return _PrevPosition;
    }
    
    public void SetRotation(Vector3 vRot)
    {
        if (_GameObject_Ball != null)
        {
            _GameObject_Ball.transform.eulerAngles = vRot;
        }
    }
    
    public Vector3 GetRotation()
    {
        if (_GameObject_Ball != null)
        {
            return _GameObject_Ball.transform.eulerAngles;
        }
        
        return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Fields are nulled after release, so a second call does nothing. DestroyImmediate is given
    /// true, which also allows asset objects to be destroyed.
    /// </summary>
    public void OnDestroy()
    {
        if(_GameObject_Ball != null)
        {
            UnityEngine.Object.DestroyImmediate(_GameObject_Ball, true);
            _GameObject_Ball = null;
        }

        if (_FX_EffectParticle_Cri != null)
        {
            AppInstance.Instance._ParticleManager.RemoveParticleInfo(_FX_EffectParticle_Cri);
            _FX_EffectParticle_Cri = null;
        }

        if (_GameObject_Shadow != null)
        {
            UnityEngine.Object.DestroyImmediate(_GameObject_Shadow, true);
            _GameObject_Shadow = null;
        }
    }
}
