/*
 * Adds animation events to a character's clips once per model file, then handles them as they fire
 * during playback. SetCharacter must run first, since OnDone_Event and Update read the stored
 * character and action pattern. When an event fires, the action pattern's game-effect events are
 * notified, and then the event name picks what happens: player damage, a particle effect at a
 * bone, or the trap-fall sequence. Particles spawned here are kept in a list so Update can move
 * bone-following ones each frame and OnPause/OnRePlay can control them, and each one removes
 * itself through a completion callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimEventHandler : MonoBehaviour
{
    private Character _Character;
    private Action_Pattern _Action_Pattern;
    /// <summary>
    /// Particles started by this handler that have not yet reported completion; added in
    /// OnPlayEffect and removed in OnDone_EffectComplete.
    /// </summary>
    private List<ParticleInfo> _ParticleInfoList = new List<ParticleInfo>();

    /// <summary>
    /// Model file names whose clips already carry the events, shared by every instance; it keeps a
    /// second character with the same model from adding the same events to the clips again.
    /// </summary>
    private static List<string> _LoadModelList = new List<string>();
    /// <summary>
    /// Holder objects that carry the EventInfoPack components the events point to, kept so
    /// ClearLoadModelList can destroy them.
    /// </summary>
    private static List<GameObject> _LoadGameObject = new List<GameObject>();

    private void Awake()
    {
    }

    /// <summary>
    /// Stores the character and pattern, then registers the model if it is new. For each animation
    /// state, it looks up the event group by model file name and clip name and adds one pack and
    /// one clip event per EventInfo. Example: two clips, the first with 3 events and the second
    /// with none, give one holder with 3 packs and 3 events on the first clip.
    /// </summary>
    public void SetCharacter(Character character, Action_Pattern action_Pattern)
    {
        _Character = character;
        _Action_Pattern = action_Pattern;

        // With no character or GameObject, nothing goes into the static lists, so a later call can
        // still register the model.
        if (_Character != null && _Character.GetCharacterGameObject() != null)
        {
            string temp = _Character.GetModelFileName();
            if ( _LoadModelList.Contains(temp) == false)
            {
                GameObject newGameObject = new GameObject("GameObject_EventInfo");
                _LoadGameObject.Add(newGameObject);
               _LoadModelList.Add(temp);

                foreach (AnimationState ani in _Character.GetCharacterGameObject().animation)
                {
                    EventGroupInfo eventGroup = AppInstance.Instance._EventInfoManager.FindEventGroupInfo(temp, ani.name);

                    if (eventGroup != null)
                    {
                        int num = eventGroup.GetNumEventInfo();

                        for (int i = 0; i < num; i++)
                        {
                            EventInfo eventInfo = eventGroup.GetEventInfo_byIndex(i);

                            // The EventInfo is wrapped in a component because
                            // objectReferenceParameter only takes a UnityEngine.Object.
                            EventInfoPack eventInfoPack = newGameObject.AddComponent<EventInfoPack>();
                            eventInfoPack._EventInfo = eventInfo;

                            AnimationEvent animationEvent = new AnimationEvent();
                            animationEvent.functionName = "OnDone_Event";
                            animationEvent.objectReferenceParameter = eventInfoPack;
                            animationEvent.time = eventInfo.GetEventTime();
                            // RequireReceiver makes Unity log an error if the animated object has
                            // no OnDone_Event receiver.
                            animationEvent.messageOptions = SendMessageOptions.RequireReceiver;
                            ani.clip.AddEvent(animationEvent);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each live particle whose event asks to follow a bone, the position is the bone position
    /// plus the interval rotated by the bone rotation. The rotation is the event's Euler rotation
    /// alone, without the character's rotation that OnPlayEffect applies.
    /// </summary>
    private void Update()
    {
        foreach (ParticleInfo particleInfo in _ParticleInfoList )
        {
            EventInfo eventInfo = particleInfo.GetEventInfo();
            if (eventInfo != null && eventInfo.IsEffectBoneFollow() == true)
            {
                string boneName = eventInfo.GetBoneName();
                Vector3 vBoneInterval = eventInfo.GetBonePosInterval();
                Vector3 vEffectRotation = eventInfo.GetEffectRotation();

                Vector3 vBonePosition = Vector3.zero;
                Quaternion qBoneRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                
                // For "Root", the interval uses world axes: a character at (5,0,2) with interval
                // (0,1,0) places the effect at (5,1,2).
                if( boneName == "Root" )
                {
                    vBonePosition = _Character.GetPosition();
                    qBoneRotation = Quaternion.Euler(new Vector3( 0.0f, 0.0f, 0.0f ) );
                }
                else
                {
                    _Character.GetBoneInfo(boneName, out vBonePosition, out qBoneRotation);
                }

                vBonePosition += (qBoneRotation * vBoneInterval);
                Quaternion qEffectRotation = Quaternion.Euler(vEffectRotation);

                particleInfo.SetPosition(vBonePosition);
                particleInfo.SetRotation(qEffectRotation);
            }
        }
    }

  	/// <summary>
  	/// Called by the clip events added in SetCharacter. Every game-effect event on the pattern is
  	/// notified before the name is checked, so this happens for every event name.
  	/// </summary>
  	public void OnDone_Event(Object ob)
    {
        EventInfoPack eventInfoPack = ob as EventInfoPack;

        if (eventInfoPack != null)
        {
            EventInfo eventInfo = eventInfoPack._EventInfo;

	        if( eventInfo != null )
	        {
                int iNumGameEffect = _Action_Pattern.GetNumGameEvent_GameEffect();
                for( int i = 0 ; i < iNumGameEffect ; ++i )
                {
                    GameEvent_GameEffect gameEvent_GameEffect = _Action_Pattern.GetGameEvent_GameEffect_byIndex(i);
                    if( gameEvent_GameEffect != null )
                    {
                        gameEvent_GameEffect.OnAnimEvent( _Character, eventInfo  );
                    }
                }

                string sEventName = eventInfo.GetEventName();
                Debug.Log(" OnDone_Event : " + sEventName );
                // An "Attack" event does nothing beyond that notification.
                if ( sEventName == "Attack" )
		        {
				}
				else if ( sEventName == "Player_Attack" )
				{
                    Character_Player character = AppInstance.Instance._CharacterManager.GetCharacter_Player();

                    // Damage is applied only when no NoDamage effect is active for the player's
                    // type. The handler's character is read as an enemy here, and its attack value
                    // is subtracted from the player's current HP.
                    ExcelData_EffectDataInfo excelData_EffectDataInfo = AppInstance.Instance._Used_EffectManager.IsEffectActive( character.GetCharacterType(), eGameEffectType.NoDamage, eGameEffectTarget.Player, eGameEffectApplyType.None);
                    if (excelData_EffectDataInfo == null)
                    {
                        Character_Enemy character_Enemy = _Character as Character_Enemy;

					    int hp = character.CurrHP; 
						bool bIsDead = character.SetCurrHP ( hp-character_Enemy.GetAttackValue() ,true, eGameOverType.eGameOver_Attack  );       
                    }

					string sEffectFileName = eventInfo.GetEffectFileName();
					string sBoneName = eventInfo.GetBoneName();
					Vector3 vBonePosInterval = eventInfo.GetBonePosInterval();
					Vector3 vEffectRot = eventInfo.GetEffectRotation();

					OnPlayEffect( eventInfo, sEffectFileName, sBoneName, vBonePosInterval, vEffectRot );


                    // Plays the sound entry with id 13 if the sound table has it.
                    ExcelData_SoundInfo excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(13u);
                    if (excelData_SoundInfo != null)
                    {
                        AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo._FileName);
                    }
				}
                else if(sEventName == "Ball_Attack")
                {
                    Character_Player character = AppInstance.Instance._CharacterManager.GetCharacter_Player();
                    if (character != null )
                    {
                        ExcelData_HeroDataInfo heroData = character.GetHeroDataInfo();
                        string sBoneName = eventInfo.GetBoneName();
                        string sEffectFileName = eventInfo.GetEffectFileName();
                        Vector3 vBonePosInterval = eventInfo.GetBonePosInterval();
                        Vector3 vEffectRot = eventInfo.GetEffectRotation();

                        // The event's own effect file is replaced by the hero's attack effect. In
                        // the in-game scene, the critical effect is used instead while the normal
                        // controller reports spin active.
                        if (AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame )
                        {
                            InGame inGame = AppInstance.Instance._SceneManager.GetScene_InGame();
                            InGameController_Normal inGameController_Normal = inGame.GetInGameController() as InGameController_Normal;
                            if (inGameController_Normal.IsSpinActive() == false)
                            {
                                sEffectFileName = heroData._Ball_AttackEffect;
                            }
                            else
                            {
                                sEffectFileName = heroData._Ball_CriticalEffect;
                            }
                        }
                        else
                        {
                            sEffectFileName = heroData._Ball_AttackEffect;
                        }

                        OnPlayEffect(eventInfo, sEffectFileName, sBoneName, vBonePosInterval, vEffectRot);
                    }
                }
                else if(sEventName == "Trap_Falling")
                {
                    // The direct cast expects the in-game scene with a normal controller. The
                    // sequence stops the player, shows the mark, and runs the enemy trap check and
                    // the delayed fall as coroutines on this object.
                    InGameController_Normal controller = (InGameController_Normal)AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController();
                    if ( controller != null )
                    {
                        controller.GetPlayer_Around().OnStop();
                    }
                    showExclamationMark();
                    StartCoroutine(AppInstance.Instance._EnemyManager.OnCheckEnemyDieTrapBox());
                    StartCoroutine(FallingCharacters());
                }
        		else
		        {
			        // Any other event name plays the effect file and bone offsets stored in its
			        // EventInfo.
			        string sEffectFileName = eventInfo.GetEffectFileName();
			        string sBoneName = eventInfo.GetBoneName();
			        Vector3 vBonePosInterval = eventInfo.GetBonePosInterval();
			        Vector3 vEffectRot = eventInfo.GetEffectRotation();

					OnPlayEffect ( eventInfo, sEffectFileName, sBoneName, vBonePosInterval, vEffectRot );
                }
            }
        }
    }

	/// <summary>
	/// Callback set in OnPlayEffect. The break right after Remove is needed because continuing a
	/// foreach over a List after changing it throws InvalidOperationException. A particle that is
	/// not in the list leaves it unchanged.
	/// </summary>
	public void OnDone_EffectComplete( ParticleInfo particleInfo )
	{
        foreach (ParticleInfo pi in _ParticleInfoList)
        {
            if (pi == particleInfo)
            {
                _ParticleInfoList.Remove(particleInfo);
                break;
            }
        }
	}

    /// <summary>
    /// The starting values of vPos and qRot are replaced by GetBoneInfo's out parameters. The
    /// offset is rotated by the bone: an interval of (0,0,1) on a bone turned 90° about Y gives
    /// (1,0,0). The effect rotation is then turned by the character's rotation, so it faces with
    /// the character.
    /// </summary>
    private void OnPlayEffect(EventInfo eventInfo, string EffectFileName, string BoneName, Vector3 vBoneInterval, Vector3 vRot)
	{
		Vector3 vPos = Vector3.zero;
		Quaternion qRot = new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f );

		_Character.GetBoneInfo(  BoneName, out vPos, out qRot );

        vPos = vPos + ( qRot * vBoneInterval );

        Quaternion rot= Quaternion.Euler( vRot );
        Quaternion CharRot = _Character.GetRotation();
		rot = CharRot * rot;

        ParticleInfo particleInfo = AppInstance.Instance._ParticleManager.LoadParticleSystem(EffectFileName, vPos, rot, null );
		// Storing the EventInfo lets Update check the follow-bone flag for this particle later.
		particleInfo.SetEventInfo( eventInfo );
		particleInfo.SetCallback( OnDone_EffectComplete );

        _ParticleInfoList.Add(particleInfo);
	}

	/// <summary>
	/// Resumes every live particle; used with OnPause to freeze and continue this character's
	/// effects together.
	/// </summary>
	public void OnRePlay()
	{
        foreach (ParticleInfo pi in _ParticleInfoList)
        {
            pi.OnPlay();
        }
	}

	public void OnPause()
	{
        foreach (ParticleInfo pi in _ParticleInfoList)
        {
            pi.OnPause();
        }
	}

    /// <summary>
    /// After this runs, the next SetCharacter for any model creates new holders and adds clip
    /// events again, because the name list is empty.
    /// </summary>
    public static void ClearLoadModelList()
    {
        _LoadModelList.Clear();
        foreach (var go in _LoadGameObject)
        {
            DestroyImmediate(go, true);
        }
        _LoadGameObject.Clear();
    }
    #region Private_Function
    /// <summary>
    /// Waits half a second after the trap event, makes the player fall, then removes the
    /// exclamation mark and hides the shadow.
    /// </summary>
    private IEnumerator FallingCharacters()
    {
        yield return new WaitForSeconds(0.5f);
        playerFallingDown();
        RollBackPlayer();
    }
    /// <summary>
    /// Casting the player's pattern to Action_Pattern_Player requires the player to use that
    /// pattern type; the fall plays the win animation and then sound entry 17 if present.
    /// </summary>
    private void playerFallingDown ()
    {
        Character_Player cPlayer = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        Action_Pattern_Player cActPattern = (Action_Pattern_Player)cPlayer.GetAction_Pattern();
        cActPattern.OnAnimPlay_Win();
        cPlayer.FallingDown();

        // 사운드
        ExcelData_SoundInfo excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(17u);
        if (excelData_SoundInfo != null)
        {
            AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo._FileName);
        }
    }
    private void showExclamationMark ()
    {
        Character_Player cPlayer = AppInstance.Instance._CharacterManager.GetCharacter_Player();

        GameObject pPref = Resources.Load("GUI/Prefabs/ExclamationMark") as GameObject;
        GameObject pObj = (GameObject)Instantiate(pPref);

        // 물체의 3D 좌표를 카메라 좌표계로 변환하여 Vector2 좌표로 2D UI 에 위치시키기 
        Vector3 Pos3D = cPlayer.GetPosition(); 
        Pos3D.y += cPlayer.GetHeight() + 10.0f;
        Vector3 vViewportPosition = Camera.main.WorldToViewportPoint(Pos3D); // 물체의 위치값
        // Going through the viewport maps a main-camera screen position onto the UI camera.
        // Setting z to 0 keeps the mark on the UI plane.
        Vector3 Pos2D = AppInstance.Instance._GUI_Manager.GetUIRootCamera().ViewportToWorldPoint(vViewportPosition);
        Pos2D.z = 0.0f;

        if (null != pObj)
        {
            // The mark is parented under the "Camera" child of "UI Root(Clone)". RollBackPlayer
            // searches that same object for it.
            GameObject uiRootCamera = GameObject.Find("UI Root(Clone)").transform.FindChild("Camera").gameObject;
            pObj.transform.parent = uiRootCamera.transform;
            pObj.transform.position = Pos2D;
            pObj.transform.localRotation = Quaternion.identity;
            pObj.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Instantiate adds "(Clone)" to the name, so the name test finds marks made by
    /// showExclamationMark. Destroy is deferred to the end of the frame, so the loop over children
    /// is not disturbed.
    /// </summary>
    private void RollBackPlayer ()
    {
        Character_Player cPlayer = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        cPlayer.GetShadowObj().SetActive(false);
        GameObject uiRootCamera = GameObject.Find("UI Root(Clone)").transform.FindChild("Camera").gameObject;
        foreach (Transform child in uiRootCamera.transform)
        {
            if(child.gameObject.name.Contains("ExclamationMark(Clone)"))
            {
                Destroy(child.gameObject);
            }
        }
    }
    #endregion
}
