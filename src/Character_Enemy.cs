using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for every enemy type. Subclass constructors must assign _ExcelData_EnemyDataInfo before
/// Initialize or OnCharacterGameObjectComplete run, because both read it without a null check.
/// </summary>
public class Character_Enemy : Character {
	/// <summary>
	/// Pairs a spawned attack effect with a flag that latches once the effect has been switched on
	/// by distance in Inner_Update.
	/// </summary>
	public class Used_Effect_Attack {
		public Used_Effect	_Used_Effect;
		public bool			_IsActive = false;	// 이펙트가 활성화 중.
	}

	protected ExcelData_EnemyDataInfo		_ExcelData_EnemyDataInfo;	// Enemy 규격.
	protected WaveEnemyInfo					_WaveEnemyInfo;				// 웨이브 내 Enemy 규격.

	protected List<Used_Effect_Attack>		_Used_Effect_AttackList = new List<Used_Effect_Attack>();	// 공격 이펙트.

	protected int		_CreatingWaveNumber;					// 생성 된 웨이브 넘버.
	protected eEnemyClassType	_eEnemyClassType;				// Enemy 종류 타입.

	protected float		_OriginSpeed;			// 원본 이동 속도.
	protected float		_Speed;					// 이동 속도.

	protected bool		_IsBallDamageState;		// 볼에 맞았을 때 데미지 상태인지?

	protected EnemyGroup _EnemyGroup = null;	// 소속된 그룹.

	protected bool		_IsCurrFrameDie = false;// 현재 프레임에서 죽었는지 체크.

	protected bool		_ShouldPlayerAttack = false;	// 플레이어가 공격해야 하는지 여부 체크

	protected Material	_Material;		// 재질

	protected int		_AttackValue;	// 공격력

	public Character_Enemy() {
		_eCharacterType	= eCharacterType.eCharacter_Enemy;
	}

	public virtual void Initialize(WaveEnemyInfo waveEnemyInfo, float plus_MoveSpeed, float plus_AttackValue, float plus_StaminaValue) {
		_eCharacterType			= eCharacterType.eCharacter_Enemy;
		// Stats come from the table row plus wave bonuses. Example: _HP 100 with plus_StaminaValue
		// 25.7 gives MaxHP 125, because the cast truncates toward zero.
		_eEnemyClassType		= _ExcelData_EnemyDataInfo._eEnemyClassType;
		_WaveEnemyInfo			= waveEnemyInfo;
		MaxHP					= (int)(_ExcelData_EnemyDataInfo._HP + plus_StaminaValue);
		CurrHP					= MaxHP;
		_Speed					= _ExcelData_EnemyDataInfo._Speed + plus_MoveSpeed;
		_OriginScale			= _ExcelData_EnemyDataInfo._Scale;
		_AttackValue			= (int)(_ExcelData_EnemyDataInfo._AttackValue + plus_AttackValue);
		_ResourceID				= _ExcelData_EnemyDataInfo._ResourceID;
		// Records the wave that was current at spawn time, so later waves can tell this enemy
		// apart from newer ones.
		_CreatingWaveNumber		= GameInfo._CurrWave;

		// Resets to the identity rotation so a reused object does not keep an old facing.
		SetRotation(new Quaternion(0f, 0f, 0f, 1f));
	}

	override protected void Inner_Update() {
		Character_Player characterPlayer = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if(characterPlayer != null) {
			float playerZ = characterPlayer.GetPosition().z;
			float enemyZ  = GetPosition().z;

			// Each inactive effect is switched on once while the gap is above 300 and below the
			// effect's _AttackMinDistance. Example: gap 500 with min 800 turns it on and sets
			// _IsActive, so later frames skip it. A gap of 300 or less switches it off again, but
			// _IsActive stays false.
			foreach (var data in _Used_Effect_AttackList) {
				if (data._IsActive == false && _Action_Pattern != null && 
					_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
					ExcelData_EffectDataInfo effectDataInfo = data._Used_Effect.GetEffectDataInfo();
					// The first test is implied by the second; what matters is the open window
					// between 300 and _AttackMinDistance.
					if (playerZ - enemyZ >= 0f &&		// 플레이어가 적보다 위에 있고.
						playerZ - enemyZ > 300f &&		// 300 이상 떨어져 있고.
						playerZ - enemyZ < effectDataInfo._AttackMinDistance) {	// 공격 최소 거리 안에 있을 때.
						data._Used_Effect.ActiveEffect(true);

						data._IsActive = true;

					} else if (playerZ - enemyZ <= 300f) {
						data._Used_Effect.ActiveEffect(false);
					}
				}
			}
		}
	}

	override protected void OnCharacterGameObjectComplete() {
		base.OnCharacterGameObjectComplete();

		float			scale			= _ExcelData_EnemyDataInfo._Scale;
		Vector3			minValue;
		Vector3			maxValue;
		// Height and radius come from the mesh bounds scaled by the table scale. Example: bounds
		// width 2 at scale 1.5 give radius 1.5.
		Helper.GetGameObjectMinMax(_CharacterGameObject, out minValue, out maxValue);
		SetHeight((maxValue.y - minValue.y) * scale);
		SetRadius(((maxValue.x - minValue.x) * scale) * 0.5f);
		SetScale(scale);
		SetVisible(true);
	}

	public void OnChangeMaterial() {
		if(AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame) {
			InGame	inGame	= AppInstance.Instance._SceneManager.GetScene_InGame();
			SkinnedMeshRenderer			skin	= _CharacterGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			// Only applies in the in-game scene. The chosen material is kept so that OnDone_Damage
			// can restore it after the damage flash.
			_Material			= inGame.GetCharacterColorVariable().FindRandomMaterial(eCharacterType.eCharacter_Enemy, _ExcelData_EnemyDataInfo._ID);
			if(_Material != null)
			skin.material		= _Material;
		}
	}

	/// <summary>
	/// When a random material was chosen, it is reapplied here instead of the base restore, and the
	/// damage flag is cleared directly.
	/// </summary>
	public override void OnDone_Damage(TransformerEvent eventValue) {
		// 재질이 세팅되어있다면 그걸 입힌다.
		if (_Material != null) {
			SkinnedMeshRenderer			skin	= _CharacterGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			skin.material		= _Material;

			_IsDamage			= false;
		} else {
			base.OnDone_Damage(eventValue);
		}
	}

	/// <summary>
	/// Rebuilds the list from scratch each call. Skill ID 0 means an empty slot and is skipped, and
	/// effects the manager fails to create are dropped.
	/// </summary>
	public void SetEffect_Attack(bool IsVisible) {
		_Used_Effect_AttackList.Clear();

		if(IsVisible) {
			int				numAttackSkillID	= _ExcelData_EnemyDataInfo._AttackSkillIDList.Count;
			for (int i = 0; i < numAttackSkillID; i++) {
				uint			attackSkillID			= _ExcelData_EnemyDataInfo._AttackSkillIDList[i];
				if(attackSkillID != 0) {
					ExcelData_EffectData_Enemy	excelData_Effect_Enemy			= ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Enemy>();
					ExcelData_EffectDataInfo	enemyEffectDataInfo				= excelData_Effect_Enemy.FindItem(attackSkillID);
					Used_Effect					used_Effect						= AppInstance.Instance._Used_EffectManager.Used_Effect(this, new List<Character>(), enemyEffectDataInfo);
					if (used_Effect != null) {
						Used_Effect_Attack		used_Effect_Attack = new Used_Effect_Attack();
						used_Effect_Attack._Used_Effect			= used_Effect;
						_Used_Effect_AttackList.Add(used_Effect_Attack);
					}
				}
			}
		}
	}

	public void OnActiveEffect_Attack() {
		foreach (var data in _Used_Effect_AttackList) {
			if (_Action_Pattern != null &&
				_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
				data._Used_Effect.OnceActiveEffect();
			}
		}
	}

	public void OnResetEffect_Attack() {
		foreach (var data in _Used_Effect_AttackList) {
			if (_Action_Pattern != null &&
				_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
				data._Used_Effect.ActiveEffect(false);
			}
		}
	}
	
	// 웨이브 내 Enemy 규격.
	public WaveEnemyInfo GetWaveEnemyInfo() {
		return _WaveEnemyInfo;
	}

	// 몬스터 종류 타입.
	public eEnemyClassType GetEnemyClassType() {
		return _eEnemyClassType;
	}

	// 원본 이동 속도.
	virtual public float GetOriginSpeed() {
		return _OriginSpeed;
	}

	// 몬스터 이동 속도 설정.
	virtual public void SetSpeed(float Speed) {
		_Speed = Speed;
	}

	// 몬스터 이동 속도 얻어오기.
	virtual public float GetSpeed() {
		return _Speed;
	}

	// 생성 될 때의 웨이브 넘버.
	virtual public int GetCreatingWaveNumber() {
		return _CreatingWaveNumber;
	}

	// 공격력
	virtual public int GetAttackValue() {
		return _AttackValue;
	}

	// 볼에 맞을 시 데미지 상태 설정.
	virtual public void SetBallDamageState(bool IsDamageState) { _IsBallDamageState = IsDamageState; }

	// 볼에 맞을 시 데미지 상태인지?
	virtual public bool GetBallDamageState() { return _IsBallDamageState; }

	// 타격하는 볼 설정
	virtual public void SetMyselfHittingBall(BallObject ballObject) { }

	// 죽을 때 액션 전처리.
	virtual protected void PreDieAction() { }

	// 플레이어가 죽여야 하는 Boss몹인지 여부
	virtual public void SetShouldPlayerAttack(bool IsAttack) { _ShouldPlayerAttack = IsAttack; }
	// 플레이어가 죽여야 하는 Boss몹인지 여부
	virtual public bool IsShouldPlayerAttack() { return _ShouldPlayerAttack; }

	// 몬스터 체력 설정.
	override public void SetCurrHP(int HP) {
		// 게임 오버일 경우와 죽는 모션 애니메이션 중일 때 체력 처리를 하지 않는다.
		if (GameInfo._IsGameOver == false &&
			_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
			base.SetCurrHP(HP);

			if (HP <= 0) {
				// 몬스터 체력이 0이 되었을 때 적이 죽는다.
				if (_ShouldPlayerAttack) {
					AppInstance.Instance._EnemyManager.DecreaseShouldPlayerAttack();
					int numShouldPlayerAttack = AppInstance.Instance._EnemyManager.GetNumShouldPlayerAttack();
					if(numShouldPlayerAttack == 0) {
						InGameController				inGameController				= AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController();
						InGameController_Normal			inGameController_Normal			= inGameController as InGameController_Normal;
						inGameController_Normal.SetStopMove(false);
					}
				}
			} else {
				// 몬스터 애니메이션 재생
                (_Action_Pattern as Action_Pattern_Enemy).OnAnimPlay_Damage();
			}
		}
	}

	// 몬스터 체력 설정. 볼에 맞을 때 처리.
	virtual public void SetCurrHP_Ball(int HP) {
		// 게임 오버일 경우와 죽는 모션 애니메이션 중일 때 체력 처리를 하지 않는다.
		if (GameInfo._IsGameOver == false &&
			_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
			// Goes through SetCurrHP first, so HP, the must-kill counter and the damage animation
			// are all updated before the death handling below.
			SetCurrHP(HP);

			if (HP <= 0) {
				// 몬스터 체력이 0이 되었을 때 적이 죽는다.
				// 죽을 때 추가 액션이 있으면 처리.
				PreDieAction();

				// 몬스터 애니메이션 재생
                (_Action_Pattern as Action_Pattern_Enemy).OnAnimPlay_Die(true, false);
				(_Action_Pattern as Action_Pattern_Enemy).OnDie_Flying();

				ExcelData_SoundInfo	eventSoundInfo	= ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(7);
				if (eventSoundInfo != null) {
					AppInstance.Instance._SoundPlayer.EffSoundPlay(eventSoundInfo._FileName);
				}

				// The flag stays set until ResetCurrFrameDie is called, so same-frame death checks
				// can read it.
				_IsCurrFrameDie		= true;
				// The enemy manager and then the game mode are both told of the death; true marks
				// a death by ball.
				AppInstance.Instance._EnemyManager.OnEnemyDie(this, true);
				AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode().OnEnemyDie(this, true);	// 게임모드 클래스의 함수를 호출하여 공통으로 처리한다.
			}
		}
	}

	// 몬스터 체력 설정. 투사체에 맞을 때 처리.
	virtual public void SetCurrHP_Projecttile(int HP) {
		// 게임 오버일 경우와 죽는 모션 애니메이션 중일 때 체력 처리를 하지 않는다.
		if (GameInfo._IsGameOver == false &&
			_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
			SetCurrHP(HP);

			if (HP <= 0) {
				// 몬스터 체력이 0이 되었을 때 적이 죽는다.
				// 죽을 때 추가 액션이 있으면 처리.
				PreDieAction();

				// 몬스터 애니메이션 재생
				(_Action_Pattern as Action_Pattern_Enemy).OnAnimPlay_Die(false, false);
				(_Action_Pattern as Action_Pattern_Enemy).OnDie_None();

				ExcelData_SoundInfo	eventSoundInfo	= ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(8);
				if (eventSoundInfo != null) {
					AppInstance.Instance._SoundPlayer.EffSoundPlay(eventSoundInfo._FileName);
				}

				_IsCurrFrameDie		= true;
				// False tells both listeners the kill came from a projectile rather than a ball.
				AppInstance.Instance._EnemyManager.OnEnemyDie(this, false);
				AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode().OnEnemyDie(this, false);	// 게임모드 클래스의 함수를 호출하여 공통으로 처리한다.
			}
		}
	}

	// 몬스터 체력 설정. Flying Random에 의해 방향이 산개될 때.
	virtual public void SetCurrHP_FlyingRandom(int HP, bool IsFlyingBreak = false, int Pos = 0) {
		// 죽는 모션 애니메이션 중일 때 체력 처리를 하지 않는다.
		if (_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
			SetCurrHP(HP);

			if (HP <= 0) {
				// 몬스터 체력이 0이 되었을 때 적이 죽는다.
				// 죽을 때 추가 액션이 있으면 처리.
				PreDieAction();

				// 몬스터 애니메이션 재생
                (_Action_Pattern as Action_Pattern_Enemy).OnAnimPlay_Die(true, IsFlyingBreak);
				if (IsFlyingBreak) {
					(_Action_Pattern as Action_Pattern_Enemy).OnDie_FlyingBreak(Pos);
				} else {
					(_Action_Pattern as Action_Pattern_Enemy).OnDie_FlyingRandom();
				}

				ExcelData_SoundInfo	eventSoundInfo	= ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(7);
				if (eventSoundInfo != null) {
					AppInstance.Instance._SoundPlayer.EffSoundPlay(eventSoundInfo._FileName);
				}

				// This path does not call OnEnemyDie on the enemy manager or the game mode; only
				// the frame flag is set.
				_IsCurrFrameDie		= true;
			}
		}
	}

	// 자폭 액션.
	virtual public void OnAutoDestruction() {
		// Requires a child named "Damage01"; the particle is placed at its position.
		GameObject		bodyGameObject		= FindChildGameObject("Damage01");
		AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Att05", bodyGameObject.transform.position, null);

		// 적 매니저에서 제거.
		AppInstance.Instance._EnemyManager.RemoveCharacter(this);
	}

	// Enemy가 소속된 Enemy그룹을 설정함.
	virtual public void SetEnemyGroup(EnemyGroup Group) { _EnemyGroup = Group; }

	// Enemy가 소속된 Enemy그룹을 얻음.
	virtual public EnemyGroup GetEnemyGroup() { return _EnemyGroup; }

	// 현재 죽었는지 체크하는 Flag 초기화.
	virtual public void ResetCurrFrameDie() { _IsCurrFrameDie = false; }

	// 현재 프레임에서 방금 죽었는지 체크.
	virtual public bool GetCurrFrameDie() { return _IsCurrFrameDie; }

	// 이기는 액션 호출 전에 하는 액션.
	virtual protected void OnPreWin() { }

	// 모션 이벤트에 의해서 호출하는 OnWin
	public void OnWin() {
        // OnPreWin runs first so subclasses can remove attack effects before the win animation
        // starts.
        OnPreWin();
        (_Action_Pattern as Action_Pattern_Enemy).OnAnimPlay_Win();
	}

	#region Interaction 처리.
	virtual public void OnInteraction(eActionPatternType ePatternType) {
	}
	#endregion

	// EnemyDataInfo 반환.
	public ExcelData_EnemyDataInfo GetEnemyDataInfo() { return _ExcelData_EnemyDataInfo; }

	// 애니메이션 패턴이 끝난 시점을 파생클래스에 알려준다.
	virtual protected void Inner_OnDone_AnimPattern(eActionPatternType eType) { }

	// 이벤트 핸들러가 Complete가 됐다고 알려줌.
	public override void OnDone_AnimPattern(eActionPatternType eType) {
		// RemoveObject는 Character_Enemy에서 이벤트 타입에 따라 일괄처리가 가능한 부분이므로 Character_Enemy에서 한다.
		switch(eType) {
			// Finishing the player-attack pattern removes the enemy; the subclass hook is still
			// called afterwards.
			case eActionPatternType.eActionPattern_PlayerAttack:
				AppInstance.Instance._EnemyManager.RemoveCharacter(this);
				break;
		}

		Inner_OnDone_AnimPattern(eType);
	}
}
