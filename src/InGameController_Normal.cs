/*
 * Runs the normal in-game ball play: the player aims and launches a main ball, which then bounces
 * off enemies, the player and the arena walls, along with any extra balls. Update drives it each
 * frame. It ticks two timers, then takes input in the order aim-and-release while the main ball is
 * Ready, or movement and collision checks while it is Playing or Respawn, and then updates every
 * ball. Collision checks feed SetSpinValue, which turns accumulated spin points into a score
 * multiplier and turns ActiveSpin or EraseSpin effects on or off across all balls. The ball-lost
 * timer and the player-rotation timer end in OnDone_BallLostDelay and OnDone_ForcePlayerRot, which
 * respawn the ball and straighten the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// InGameController_Normal

public class InGameController_Normal : InGameController
{
	/// <summary>
	/// Sets up the ball-lost timer once as a single scalar event lasting
	/// GameDefine._BallLostRespawnDelay, ending in OnDone_BallLostDelay. It also creates the aiming
	/// arrow object and keeps the screen awake.
	/// </summary>
	public InGameController_Normal()
	{
		TransformerEvent_Scalar transformerEvent_Scalar = null;
		transformerEvent_Scalar = new TransformerEvent_Scalar(GameDefine._BallLostRespawnDelay, 0f);
		this._Timer_BallLostDelay.AddEvent(transformerEvent_Scalar);
		// The timer is only configured here. It runs when the back-wall check calls OnPlay after
		// the last ball is lost.
		this._Timer_BallLostDelay.SetCallback(null, new Transformer.OnCompleteEventDone(this.OnDone_BallLostDelay));
		GameObject gameObject = new GameObject("ArrowDirection");
		this._ArrowDirection = gameObject.AddComponent<ArrowDirection>();
		// -1 is Unity's SleepTimeout.NeverSleep, so the device screen does not dim during play.
		Screen.sleepTimeout = -1;
		this._BallRunPrevPos = Vector3.zero;
	}

	/// <summary>
	/// Creates the Player_Around helper and the main ball, using the stone id the user has
	/// selected. It must run before Update, since Update and the collision checks read both
	/// objects.
	/// </summary>
	public override void CreateBallObject()
	{
		this._Player_Around = new Player_Around();
		this._Player_Around.OnPlay();
		MyInfo myInfo = AppInstance.Instance._MyInfo;
		uint selectstoneid = myInfo.UserInfo.selectstoneid;
		this._BallObject = new BallObject(selectstoneid);
		this._BallObject.SetMain();
	}

	/// <summary>
	/// Timers and ball updates run whenever the in-game scene is active, even while paused. Input
	/// and collision handling run only when the game has started, the main ball is visible, the
	/// player is not in its game-over pattern, and no UI touch is active.
	/// </summary>
	public override void Update()
	{
		if (AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			this._Timer_ForcePlayerRot.Update(Time.deltaTime);
			this._Timer_BallLostDelay.Update(Time.deltaTime);
			if (!GameInfo._IsInGamePause)
			{
				Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
				if (character_Player != null)
				{
					if (this._BallObject != null)
					{
						Vector3 position = character_Player.GetPosition();
						// The helper follows the player on the ground plane at a fixed height of
						// 5.
						position.y = 5f;
						this._Player_Around.SetPosition(position);
						if (this._IsInGameStart && this._BallObject.IsVisible() && character_Player.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_GameOver)
						{
							// UICamera.currentTouch being null, or having no current object, means
							// the touch is not over a UI widget, so UI taps do not aim or steer
							// the ball.
							if (UICamera.currentTouch == null || (UICamera.currentTouch != null && UICamera.currentTouch.current == null))
							{
								if (!GameInfo._IsGameOver)
								{
									if (this._BallObject.GetBallState() == BallObject.eBallState.eBallState_Ready)
									{
										this._LButtonDown = false;
										// _IsBallClick stays true from the first landscape press
										// until release, so later frames keep aiming without a new
										// press.
										if (this._IsBallClick || this.Check_BallReady_CharacterClick())
										{
											this._IsBallClick = true;
											this.Check_BallStartDirection(character_Player);
										}
									}
									else if (this._BallObject.GetBallState() == BallObject.eBallState.eBallState_Playing || this._BallObject.GetBallState() == BallObject.eBallState.eBallState_Respawn)
									{
										// Movement runs before ball control, so the collision
										// checks use the player position from this frame.
										this.Update_Input();
										this.Update_CharacterMove(character_Player);
										this.Update_BallControl(character_Player);
									}
								}
							}
						}
					}
				}
			}
			// The main ball is updated before the extras.
			if (this._BallObject != null)
			{
				this._BallObject.Update();
			}
			foreach (BallObject current in this._ExtraBallObjectList)
			{
				current.Update();
			}
		}
	}

	/// <summary>
	/// Returns every ball to a hidden Ready state before a boss stage. It leaves the player with no
	/// center-point follow-up action and turns off skill attacks.
	/// </summary>
	public void OnTransformForReadyState_BossStage()
	{
		this._BallObject.SetBallState(BallObject.eBallState.eBallState_Ready);
		this._BallObject.SetVisible(false);
		foreach (BallObject current in this._ExtraBallObjectList)
		{
			current.SetBallState(BallObject.eBallState.eBallState_Ready);
			current.SetVisible(false);
		}
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		character_Player.SetCenterPointMove(Character_Player.eCenterPointMove_AfterAction.eCenterPointMove_AfterAction_None);
		character_Player.SetActive_Used_Skill_Attack(false);
	}

	/// <summary>
	/// Same reset as the boss-stage version, except the player's center-point move ends in the
	/// BallSummon after-action.
	/// </summary>
	public void OnTransformForReadyState()
	{
		this._BallObject.SetBallState(BallObject.eBallState.eBallState_Ready);
		this._BallObject.SetVisible(false);
		foreach (BallObject current in this._ExtraBallObjectList)
		{
			current.SetBallState(BallObject.eBallState.eBallState_Ready);
			current.SetVisible(false);
		}
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		character_Player.SetCenterPointMove(Character_Player.eCenterPointMove_AfterAction.eCenterPointMove_AfterAction_BallSummon);
		character_Player.SetActive_Used_Skill_Attack(false);
	}

	/// <summary>
	/// Applies one visibility value to the main ball and every extra ball.
	/// </summary>
	public void SetVisible_BallObject(bool IsVisible)
	{
		this._BallObject.SetVisible(IsVisible);
		foreach (BallObject current in this._ExtraBallObjectList)
		{
			current.SetVisible(IsVisible);
		}
	}

	/// <summary>
	/// Returns true only on the frame a touch or left click begins and the pointer ray hits the
	/// LandScape layer within 100000 units. On success it records the drag origin and shows the
	/// arrow on the main ball.
	/// </summary>
	public bool Check_BallReady_CharacterClick()
	{
		bool result;
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			int layerMask = 1 << LayerMask.NameToLayer("LandScape");
			if (Physics.Raycast(ray, out raycastHit, 100000f, layerMask))
			{
				this._BallPrevPos = raycastHit.point;
				// Height is zeroed so only the horizontal drag offset counts later.
				this._BallPrevPos.y = 0f;
				this._IsBallClick = true;
				GameObject characterGameObject = AppInstance.Instance._CharacterManager.GetCharacter_Player().GetCharacterGameObject();
				this._ArrowDirection.InitArrow(this._BallObject._GameObject_Ball.transform);
				this._ArrowDirection.gameObject.SetActive(true);
				result = true;
				return result;
			}
		}
		result = false;
		return result;
	}

	/// <summary>
	/// Called every frame while aiming. It converts the horizontal drag from _BallPrevPos into a
	/// launch angle, points the arrow, and on release launches all balls.
	/// </summary>
	public void Check_BallStartDirection(Character_Player Player)
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit;
		int layerMask = 1 << LayerMask.NameToLayer("LandScape");
		if (Physics.Raycast(ray, out raycastHit, 100000f, layerMask))
		{
			Vector3 point = raycastHit.point;
			float num = point.x - this._BallPrevPos.x;
			// The x offset is halved and clamped to ±60 degrees. For example, a 40-unit drag to
			// the right gives 20 degrees, and a 150-unit drag gives 75, clamped to 60.
			num *= 0.5f;
			if (num > 60f)
			{
				num = 60f;
				this._IsZeroAngle = false;
			}
			else if (num < -60f)
			{
				num = -60f;
				this._IsZeroAngle = false;
			}
			else if (num == 0f)
			{
				// An exact zero offset gets a random small angle between 0.3 and 1.5 degrees, on a
				// random side. It is cached in _ZeroAngleTrans so the arrow does not jitter while
				// the drag stays at zero. Any clamped drag clears the cache.
				if (!this._IsZeroAngle)
				{
					int num2 = UnityEngine.Random.Range(0, 2);
					if (num2 == 0)
					{
						num = UnityEngine.Random.Range(0.3f, 1.5f);
					}
					else
					{
						num = UnityEngine.Random.Range(-1.5f, -0.3f);
					}
					this._IsZeroAngle = true;
					this._ZeroAngleTrans = num;
				}
				else
				{
					num = this._ZeroAngleTrans;
				}
			}
			// Rotates the backward axis (0,0,-1) about world up. At 20 degrees this gives about
			// (-0.342, 0, -0.940).
			Quaternion quaternion = Quaternion.AngleAxis(num, new Vector3(0f, 1f, 0f));
			Vector3 vector = quaternion * new Vector3(0f, 0f, -1f);
			vector.Normalize();
			this._ArrowDirection.Direction(vector);
			// Release of a touch or the left mouse button commits the aim. Until then only the
			// arrow moves.
			if ((UnityEngine.Input.touchCount > 0 && UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended) || UnityEngine.Input.GetMouseButtonUp(0))
			{
				this._ArrowDirection.gameObject.SetActive(false);
				this._BallObject.SetDirection(vector);
				this._BallObject.SetBallState(BallObject.eBallState.eBallState_Playing);
				this._IsBallClick = false;
				ExcelData_HeroParticleDataInfo excelData_HeroParticleDataInfo = Player.GetParticleDataInfo();
				this._BallObject.SetDamageEffectFileName(excelData_HeroParticleDataInfo._BallEnemyDamageEffectFileName);
				Player.SetActive_Used_Skill_Attack(true);
				foreach (BallObject current in this._ExtraBallObjectList)
				{
					// Each extra ball gets its own random whole-degree angle from -60 up to 59,
					// independent of the player's aim.
					float num3 = (float)UnityEngine.Random.Range(-60, 60);
					Quaternion quaternion2 = Quaternion.AngleAxis(num3, new Vector3(0f, 1f, 0f));
					Vector3 vector2 = quaternion2 * new Vector3(0f, 0f, -1f);
					vector2.Normalize();
					current.SetDirection(vector2);
					current.SetBallState(BallObject.eBallState.eBallState_Playing);
					current.SetDamageEffectFileName(excelData_HeroParticleDataInfo._BallEnemyDamageEffectFileName);
				}
				AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.InGame_StartHelp);
			}
		}
	}

	/// <summary>
	/// The count includes the main ball, which is not stored in _ExtraBallObjectList.
	/// </summary>
	public int GetNumBallObject()
	{
		return this._ExtraBallObjectList.Count + 1;
	}

	/// <summary>
	/// Count is the desired number of extra balls, not the number to add. With 2 extras and Count
	/// 5, three are created; with Count at or below the current total, none are.
	/// </summary>
	public void AddBallObject(int Count)
	{
		Count -= this._ExtraBallObjectList.Count;
		MyInfo myInfo = AppInstance.Instance._MyInfo;
		uint selectstoneid = myInfo.UserInfo.selectstoneid;
		for (int i = 0; i < Count; i++)
		{
			BallObject ballObject = new BallObject(selectstoneid);
			// The radius grows 0.25 per multiplier step above 1. For example, multiplier 3 gives
			// 1.5.
			ballObject.SetEffectRadius(1f + (GameInfo._SpinMultiplyScore - 1) * 0.25f);
			ballObject.SetVisible(false);
			this._ExtraBallObjectList.Add(ballObject);
			// A ball added mid-play appears at the main ball's position and is launched at once.
			// Otherwise it stays hidden until the next launch in Check_BallStartDirection.
			if (this._BallObject != null && this._BallObject.GetBallState() == BallObject.eBallState.eBallState_Playing)
			{
				ballObject.SetVisible(true);
				Vector3 position = this._BallObject.GetPosition();
				ballObject.SetPosition(position, true);
				// Both components are whole numbers from 0 to 359, so after normalizing, the
				// direction never has negative x or z.
				float num = (float)UnityEngine.Random.Range(0, 360);
				float num2 = (float)UnityEngine.Random.Range(0, 360);
				Vector3 vector = new Vector3(num, 0f, num2);
				vector.Normalize();
				ballObject.SetDirection(vector);
				ballObject.SetBallState(BallObject.eBallState.eBallState_Playing);
			}
		}
	}

	private void Update_Input()
	{
	}

	/// <summary>
	/// Runs collision checks for the main ball, then for the extras.
	/// </summary>
	private void Update_BallControl(Character_Player Player)
	{
		if (this._Player_Around != null && this._BallObject != null)
		{
			this.Update_BallControl(Player, this._BallObject);
			int count = this._ExtraBallObjectList.Count;
			// The extras are walked from the end because the back-wall check can remove the ball
			// being processed from this list. The count is read after the main ball's check, so a
			// promotion there is already reflected.
			for (int i = count - 1; i >= 0; i--)
			{
				BallObject ballObject = this._ExtraBallObjectList[i];
				this.Update_BallControl(Player, ballObject);
			}
		}
	}

	/// <summary>
	/// Damage per hit is the player's attack plus the ball's own attack. Wall bounces are skipped
	/// while the ball-lost timer is pending, but enemy and player contacts still apply.
	/// </summary>
	private void Update_BallControl(Character_Player Player, BallObject ballObject)
	{
		float num = Player.AttackPoint + ballObject.AttackPoint;
		this.Update_BallControl_EnemyCheck(num, ballObject);
		this.Update_BallControl_PlayerCheck(Player, ballObject);
		if (!this._IsBallLostState)
		{
			this.Update_BallControl_BackGroundCheck(Player, num, ballObject);
		}
	}

	/// <summary>
	/// Ends spin mode and restores the normal ball effects.
	/// </summary>
	public void OnDone_SpinTimeActive()
	{
		this._IsSpinActive = false;
		this.EraseSpin();
	}

	public bool IsSpinActive()
	{
		return this._IsSpinActive;
	}

	/// <summary>
	/// Stores the spin points and works out a multiplier. Below _LimitSpinPoint[0] it is 1; in band
	/// [L[i], L[i+1]) it is i + 2; at or above the last threshold it is Length + 1. With example
	/// thresholds {10, 20, 40}, 25 points gives 3 and 40 gives 4.
	/// </summary>
	public void SetSpinValue(int SpinValue)
	{
		GameInfo._CurrSpinPoint = SpinValue;
		int num = 1;
		for (int i = 0; i < GameDefine._LimitSpinPoint.Length - 1; i++)
		{
			if (GameInfo._CurrSpinPoint >= GameDefine._LimitSpinPoint[i] && GameInfo._CurrSpinPoint < GameDefine._LimitSpinPoint[i + 1])
			{
				num = i + 2;
				break;
			}
		}
		if (GameDefine._LimitSpinPoint[GameDefine._LimitSpinPoint.Length - 1] <= GameInfo._CurrSpinPoint)
		{
			num = GameDefine._LimitSpinPoint.Length + 1;
		}
		// The multiplier is written and ActiveSpin fires only when it is at least 2 and differs
		// from the last one applied. Points below the first threshold leave
		// GameInfo._SpinMultiplyScore unchanged.
		if (num >= 2 && this._PrevSpinMultiple != num)
		{
			GameInfo._SpinMultiplyScore = num;
			this._PrevSpinMultiple = num;
			this.ActiveSpin();
		}
		GUI_InGame script = AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
		if (script != null)
		{
			// At multiplier 8 the gauge shows full. Otherwise it shows progress between two
			// threshold entries. With thresholds {10, 20, 40}, multiplier 3 and 25 points gives
			// (25 - 10) / (40 - 10) = 0.5. Multipliers 1 and 2 use 0 as the lower bound.
			if (GameInfo._SpinMultiplyScore == 8)
			{
				script.SetSpinValue(1f);
			}
			else
			{
				int num2 = GameDefine._LimitSpinPoint[GameInfo._SpinMultiplyScore - 1];
				int num3 = (GameInfo._SpinMultiplyScore <= 2) ? 0 : GameDefine._LimitSpinPoint[GameInfo._SpinMultiplyScore - 2];
				float spinValue = (float)(GameInfo._CurrSpinPoint - num3) / (float)(num2 - num3);
				script.SetSpinValue(spinValue);
			}
		}
	}

	/// <summary>
	/// Marks spin active and, if a player exists, switches every ball to the critical damage and
	/// spin effects. The main ball becomes the player's current impact ball.
	/// </summary>
	public void ActiveSpin()
	{
		this._IsSpinActive = true;
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if (character_Player != null)
		{
			ExcelData_HeroParticleDataInfo particleDataInfo = character_Player.GetParticleDataInfo();
			character_Player.SetCurrentImpactBallObject(this._BallObject);
			this._BallObject.SetDamageEffectFileName(particleDataInfo._BallCriEnemyDamageEffectFileName);
			// The radius grows 0.15 per multiplier step. For example, multiplier 8 gives 2.05.
			this._BallObject.SetEffectRadius(1f + (GameInfo._SpinMultiplyScore - 1) * 0.15f);
			this._BallObject.ActiveSpinEffect(particleDataInfo._BallCriEffect);
			foreach (BallObject current in this._ExtraBallObjectList)
			{
				current.SetDamageEffectFileName(particleDataInfo._BallCriEnemyDamageEffectFileName);
				current.SetEffectRadius(1f + (GameInfo._SpinMultiplyScore - 1) * 0.15f);
				current.ActiveSpinEffect(particleDataInfo._BallCriEffect);
			}
		}
	}

	/// <summary>
	/// Resets the multiplier to 1 and the gauge to 0, and puts every ball back to the normal damage
	/// effect with radius 1.
	/// </summary>
	public void EraseSpin()
	{
		GameInfo._SpinMultiplyScore = 1;
		this._IsSpinActive = false;
		// Clearing the last multiplier lets the next SetSpinValue that reaches 2 or more call
		// ActiveSpin again.
		this._PrevSpinMultiple = 0;
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if (character_Player != null)
		{
			ExcelData_HeroParticleDataInfo particleDataInfo = character_Player.GetParticleDataInfo();
			character_Player.SetCurrentImpactBallObject(this._BallObject);
			this._BallObject.EraseSpinEffect();
			this._BallObject.SetDamageEffectFileName(particleDataInfo._BallEnemyDamageEffectFileName);
			this._BallObject.SetEffectRadius(1f);
			foreach (BallObject current in this._ExtraBallObjectList)
			{
				current.EraseSpinEffect();
				current.SetDamageEffectFileName(particleDataInfo._BallEnemyDamageEffectFileName);
				current.SetEffectRadius(1f);
			}
		}
		GUI_InGame script = AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
		if (script != null)
		{
			script.SetSpinValue(0f);
		}
	}

	/// <summary>
	/// Damages every visible enemy that the ball overlaps. Enemies count from their mid-height, and
	/// those already dying or already in the ball's hit set are skipped. Each hit adds spin points.
	/// Unless penetration is active, the ball is then reflected off the nearest enemy hit this
	/// frame.
	/// </summary>
	private void Update_BallControl_EnemyCheck(float AttackValue, BallObject ballObject)
	{
		Vector3 position = ballObject.GetPosition();
		Vector3 direction = ballObject.GetDirection();
		float radius = ballObject.Radius;
		Character_Enemy character_Enemy = null;
		float num = 10000f;
		bool flag = false;
		// A non-null result means the player's stone-penetration effect is active, in which case
		// the ball passes through enemies without changing direction.
		ExcelData_EffectDataInfo excelData_EffectDataInfo = AppInstance.Instance._Used_EffectManager.IsEffectActive(eCharacterType.eCharacter_Player, eGameEffectType.Target_Penetration, eGameEffectTarget.Stone, eGameEffectApplyType.None);
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		int num2 = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
		for (int i = 0; i < num2; i++)
		{
			Character_Enemy character_Visible = AppInstance.Instance._EnemyManager.GetCharacter_Visible(i);
			if (character_Visible != null)
			{
				if (!(character_Visible.GetCharacterGameObject() == null))
				{
					float num3 = 0f;
					int currHP = character_Visible.CurrHP;
					Vector3 position2 = character_Visible.GetPosition();
					position2.y += character_Visible.GetHeight() * 0.5f;
					float radius2 = character_Visible.GetRadius();
					// The hit set makes an enemy take damage once per contact instead of every
					// frame while the spheres overlap.
					if (Vector3.Distance(position, position2) <= radius2 + radius && character_Visible.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die && !ballObject.IsHitingCharacter(character_Visible))
					{
						int num4 = currHP - (int)AttackValue;
						character_Visible.SetCurrHP_Ball(num4);
						character_Visible.SetCurrentImpactBallObject(ballObject);
						// Each hit adds the player's SpinPoint to the total and recomputes the
						// multiplier, so several hits in one frame can step it up more than once.
						GameInfo._CurrSpinPoint += (int)character_Player.SpinPoint;
						this.SetSpinValue(GameInfo._CurrSpinPoint);
						num3 = Vector3.Distance(position, position2);
						// Only enemies hit this frame are candidates, so the nearest one sets the
						// reflection.
						if (num > num3 && character_Visible.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die)
						{
							num = num3;
							character_Enemy = character_Visible;
						}
						GameObject gameObject = character_Visible.FindChildGameObject("Damage01");
						string damageEffectFileName = ballObject.GetDamageEffectFileName();
						AppInstance.Instance._ParticleManager.LoadParticleSystem(damageEffectFileName, gameObject.transform.position, null);
						// The enemy also records this ball as the one hitting it.
						ballObject.AddHitingCharacter(character_Visible);
						character_Visible.SetMyselfHittingBall(ballObject);
						flag = true;
					}
					else if (Vector3.Distance(position, position2) > radius2 + radius && ballObject.IsHitingCharacter(character_Visible))
					{
						// Once the spheres separate, the enemy leaves the hit set and can be
						// damaged again on the next contact.
						ballObject.RemoveHitingCharacter(character_Visible);
					}
				}
			}
		}
		// The offset from the enemy to the ball picks a quadrant, and each quadrant gives
		// CheckBallToEnemy the two direction flags to test. The state is set to Playing and the
		// lost flag is cleared, so a hit also cancels the wall-check suppression.
		if (character_Enemy != null && excelData_EffectDataInfo == null)
		{
			Vector3 position3 = character_Enemy.GetPosition();
			Vector3 vector = position - position3;
			if (vector.x < 0f && vector.z < 0f)
			{
				direction = this.CheckBallToEnemy(ballObject, direction, BallObject.eBallDirType.eBallDir_Down, BallObject.eBallDirType.eBallDir_Left, vector);
			}
			else if (vector.x < 0f && vector.z >= 0f)
			{
				direction = this.CheckBallToEnemy(ballObject, direction, BallObject.eBallDirType.eBallDir_Up, BallObject.eBallDirType.eBallDir_Left, vector);
			}
			else if (vector.x >= 0f && vector.z < 0f)
			{
				direction = this.CheckBallToEnemy(ballObject, direction, BallObject.eBallDirType.eBallDir_Down, BallObject.eBallDirType.eBallDir_Right, vector);
			}
			else if (vector.x >= 0f && vector.z >= 0f)
			{
				direction = this.CheckBallToEnemy(ballObject, direction, BallObject.eBallDirType.eBallDir_Up, BallObject.eBallDirType.eBallDir_Right, vector);
			}
			ballObject.SetDirection(direction);
			ballObject.SetBallState(BallObject.eBallState.eBallState_Playing);
			this._IsBallLostState = false;
		}
		if (flag)
		{
			ExcelData_SoundInfo excelData_SoundInfo = null;
			// A different sound entry plays once per frame with any hit when spin is active at
			// multiplier 6 or higher.
			if (this._IsSpinActive && GameInfo._SpinMultiplyScore >= 6)
			{
				excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(11u);
			}
			else
			{
				excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(5u);
			}
			if (excelData_SoundInfo != null)
			{
				AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo._FileName);
			}
		}
	}

	/// <summary>
	/// Flips one axis of the direction when the ball's direction bitmask contains the given flags.
	/// With both flags set, it flips x if vDiffer.x exceeds vDiffer.z and z otherwise. With one
	/// flag, it flips that flag's axis. With neither, the direction is returned unchanged.
	/// </summary>
	private Vector3 CheckBallToEnemy(BallObject ballObject, Vector3 vBall_Dir, BallObject.eBallDirType UpDown, BallObject.eBallDirType LeftRight, Vector3 vDiffer)
	{
		if ((ballObject.GetBallDirType() & (int)UpDown) != 0 && (ballObject.GetBallDirType() & (int)LeftRight) != 0)
		{
			if (vDiffer.x > vDiffer.z)
			{
				vBall_Dir.x *= -1f;
			}
			else
			{
				vBall_Dir.z *= -1f;
			}
		}
		else if ((ballObject.GetBallDirType() & (int)UpDown) != 0)
		{
			vBall_Dir.z *= -1f;
		}
		else if ((ballObject.GetBallDirType() & (int)LeftRight) != 0)
		{
			vBall_Dir.x *= -1f;
		}
		return vBall_Dir;
	}

	/// <summary>
	/// Stops the rotation timer and turns the player back to a yaw of 180 once the strike animation
	/// time has passed.
	/// </summary>
	public void OnDone_ForcePlayerRot(TransformerEvent eventValue)
	{
		this._Timer_ForcePlayerRot.OnStop();
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if (character_Player != null)
		{
			character_Player.SetEulerAngle(new Vector3(0f, 180f, 0f));
		}
	}

	/// <summary>
	/// Detects the player hitting a ball, either by overlapping spheres or by the ball crossing the
	/// player's z line this frame within reach on x. It then sets the ball's new direction, plays a
	/// strike animation and sound, and turns the player toward the ball.
	/// </summary>
	private void Update_BallControl_PlayerCheck(Character_Player Player, BallObject ballObject)
	{
		Vector3 position = Player.GetPosition();
		float radius = this._Player_Around.GetRadius();
		Vector3 position2 = ballObject.GetPosition();
		float radius2 = ballObject.Radius;
		bool flag = false;
		float num = radius2 + radius;
		if (Vector3.Distance(position2, position) <= num)
		{
			flag = true;
		}
		// The crossing test catches a ball that moved past the player between frames without the
		// spheres ever overlapping.
		if (Mathf.Abs(position2.x - position.x) <= num && ballObject.GetPrevPosition().z - position.z < 0f && position2.z > position.z)
		{
			flag = true;
		}
		if (flag)
		{
			Vector3 vector = position2 - position;
			vector.y = 0f;
			vector.Normalize();
			// The away vector is mirrored into the z-not-above-zero half, so the angle to +x below
			// covers 0 to 180 degrees.
			if (vector.z > 0f)
			{
				vector.x = -vector.x;
				vector.z = -vector.z;
			}
			// Within 25 degrees of either side, the ball is sent straight along x and marked to
			// bounce. The next side-wall hit turns it into a fixed diagonal. Any other angle keeps
			// the away vector.
			float num2 = Vector3.Angle(new Vector3(1f, 0f, 0f), vector);
			float time = 0f;
			if (num2 >= 0f && num2 <= 25f)
			{
				this._IsBallBounce = true;
				vector = new Vector3(1f, 0f, 0f);
				((Action_Pattern_Player)Player.GetAction_Pattern()).OnAnimPlay_BSAttack();
				string animation = Player.GetAction_Pattern().GetAnimation("ANIM_BSATTACK");
				time = Player.GetAnimTime(animation);
				ExcelData_SoundInfo excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(18u);
				if (excelData_SoundInfo != null)
				{
					AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo._FileName);
				}
			}
			else if (num2 >= 155f && num2 <= 180f)
			{
				this._IsBallBounce = true;
				vector = new Vector3(-1f, 0f, 0f);
				((Action_Pattern_Player)Player.GetAction_Pattern()).OnAnimPlay_BSAttack();
				string animation2 = Player.GetAction_Pattern().GetAnimation("ANIM_BSATTACK");
				time = Player.GetAnimTime(animation2);
				ExcelData_SoundInfo excelData_SoundInfo2 = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(18u);
				if (excelData_SoundInfo2 != null)
				{
					AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo2._FileName);
				}
			}
			else
			{
				this._IsBallBounce = false;
				((Action_Pattern_Player)Player.GetAction_Pattern()).OnAnimPlay_BAttack();
				string animation3 = Player.GetAction_Pattern().GetAnimation("ANIM_BATTACK");
				time = Player.GetAnimTime(animation3);
				ExcelData_SoundInfo excelData_SoundInfo3 = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(9u);
				if (excelData_SoundInfo3 != null)
				{
					AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo3._FileName);
				}
			}
			ballObject.SetDirection(vector);
			ballObject.OnPlayerTouch();
			// The yaw faces the player along the new ball direction. For example, (1,0,0) gives an
			// angle of 90, negated to -90 because x > 0, so the yaw is 90.
			float num3 = Vector3.Angle(new Vector3(0f, 0f, -1f), vector);
			if (vector.x > 0f)
			{
				num3 *= -1f;
			}
			Player.SetEulerAngle(new Vector3(0f, num3 + 180f, 0f));
			// The timer is stopped and rebuilt with the new animation length on every touch, so
			// only the latest strike schedules the straightening.
			this._Timer_ForcePlayerRot.OnStop();
			this._Timer_ForcePlayerRot.OnResetCallback();
			this._Timer_ForcePlayerRot.OnResetEvent();
			TransformerEvent_Scalar transformerEvent_Scalar = null;
			transformerEvent_Scalar = new TransformerEvent_Scalar(time, 0f);
			this._Timer_ForcePlayerRot.AddEvent(transformerEvent_Scalar);
			this._Timer_ForcePlayerRot.SetCallback(null, new Transformer.OnCompleteEventDone(this.OnDone_ForcePlayerRot));
			this._Timer_ForcePlayerRot.OnPlay();
			// Each player touch uses one turn.
			GameMode gameMode = AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode();
			gameMode.OnOneTurnUse();
			// At multiplier 6 or higher, a camera shake replaces any shake already running.
			if (GameInfo._SpinMultiplyScore >= 6)
			{
				AppInstance.Instance._GameEventManager.RemoveGameEvent(eGameEventType.eGameEvent_CameraShaking);
				GameEvent_CameraShaking obj = new GameEvent_CameraShaking(Camera.main, 0.2f, 30f, 30f, 30f, 5f, false, 0f, 3f);
				AppInstance.Instance._GameEventManager.AddGameEvent(obj);
			}
		}
	}

	/// <summary>
	/// Handles the ball against the arena bounds, testing one side per call. Only the side the
	/// ball's direction bitmask includes is tested. The far z side removes the ball, while the x
	/// sides and near z side bounce it.
	/// </summary>
	private void Update_BallControl_BackGroundCheck(Character_Player Player, float AttackValue, BallObject ballObject)
	{
		Vector3 position = ballObject.GetPosition();
		Vector3 direction = ballObject.GetDirection();
		float radius = ballObject.Radius;
		Vector3 min = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMin();
		Vector3 max = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMax();
		// The far z bound is pulled in by half of _MaxLine_UintFrontPos, so the ball counts as
		// lost before it reaches the background's edge.
		max.z -= GameDefine._MaxLine_UintFrontPos * 0.5f;
		if ((ballObject.GetBallDirType() & 2) != 0 && position.z + radius > max.z)
		{
			// Only the last ball in play starts the lost timer. While extras exist, a lost ball is
			// simply removed.
			if (this._ExtraBallObjectList.Count == 0)
			{
				this._Timer_BallLostDelay.OnStop();
				this._Timer_BallLostDelay.OnPlay();
				this._IsBallLostState = true;
			}
			// When the main ball leaves, the last extra is promoted to main and removed from the
			// list, so _BallObject stays non-null.
			if (ballObject.IsMain() && this._ExtraBallObjectList.Count != 0)
			{
				ballObject.OnDestroy();
				int count = this._ExtraBallObjectList.Count;
				BallObject ballObject2 = this._ExtraBallObjectList[count - 1];
				this._BallObject = ballObject2;
				this._BallObject.SetMain();
				this._ExtraBallObjectList.Remove(ballObject2);
			}
			else if (!ballObject.IsMain() && this._ExtraBallObjectList.Count != 0)
			{
				ballObject.OnDestroy();
				this._ExtraBallObjectList.Remove(ballObject);
			}
			// Losing any ball uses a turn and resets spin to multiplier 1 with an empty gauge.
			GameMode gameMode = AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode();
			gameMode.OnOneTurnUse();
			this.EraseSpin();
			this.SetSpinValue(0);
		}
		else if ((ballObject.GetBallDirType() & 4) != 0 && position.x + radius > max.x)
		{
			// The bounce happens only while moving outward, so a ball still overlapping the wall
			// after reversing is not flipped back.
			if (direction.x >= 0f)
			{
				if (!this._IsBallBounce)
				{
					direction.x *= -1f;
					ballObject.SetDirection(direction);
				}
				else
				{
					this._IsBallBounce = false;
					// After a side strike, the first wall hit sends the ball along the normalized
					// diagonal (-0.707, 0, -0.707) and clears the flag.
					direction = new Vector3(-1f, 0f, -1f);
					direction.Normalize();
					ballObject.SetDirection(direction);
				}
				Vector3 position2 = ballObject.GetPosition();
				float radius2 = ballObject.Radius;
				// The wall effect spawns at the ball's edge touching the wall.
				position2 += new Vector3(radius2, 0f, 0f);
				AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Wall_Hit", position2, null);
				ExcelData_SoundInfo excelData_SoundInfo = null;
				excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(12u);
				if (excelData_SoundInfo != null)
				{
					AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo._FileName);
				}
				// In endless mode, a hit on this wall triggers the fence action on the normal
				// background.
				if (AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode().GetGameMode() == eGameMode.eGameMode_Endless)
				{
					InGameBackGround_Normal inGameBackGround_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
					inGameBackGround_Normal.OnFence_LeftAction();
				}
			}
		}
		else if ((ballObject.GetBallDirType() & 8) != 0 && position.x - radius < min.x)
		{
			if (direction.x <= 0f)
			{
				if (!this._IsBallBounce)
				{
					direction.x *= -1f;
					ballObject.SetDirection(direction);
				}
				else
				{
					this._IsBallBounce = false;
					// This is the mirrored diagonal for the opposite wall, (0.707, 0, -0.707).
					direction = new Vector3(1f, 0f, -1f);
					direction.Normalize();
					ballObject.SetDirection(direction);
				}
				Vector3 position3 = ballObject.GetPosition();
				float radius3 = ballObject.Radius;
				position3 += new Vector3(-radius3, 0f, 0f);
				AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Wall_Hit", position3, null);
				ExcelData_SoundInfo excelData_SoundInfo2 = null;
				excelData_SoundInfo2 = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(12u);
				if (excelData_SoundInfo2 != null)
				{
					AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo2._FileName);
				}
				if (AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode().GetGameMode() == eGameMode.eGameMode_Endless)
				{
					InGameBackGround_Normal inGameBackGround_Normal2 = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
					inGameBackGround_Normal2.OnFence_RightAction();
				}
			}
		}
		else if ((ballObject.GetBallDirType() & 1) != 0 && position.z - radius < min.z && direction.z <= 0f)
		{
			// The near z wall only reflects z, and only while the ball is moving toward it. A
			// side-strike bounce flag is not consumed here.
			direction.z *= -1f;
			ballObject.SetDirection(direction);
			Vector3 position4 = ballObject.GetPosition();
			float radius4 = ballObject.Radius;
			position4 += new Vector3(0f, 0f, -radius4);
			AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_Wall_Hit", position4, null);
			ExcelData_SoundInfo excelData_SoundInfo3 = null;
			excelData_SoundInfo3 = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(12u);
			if (excelData_SoundInfo3 != null)
			{
				AppInstance.Instance._SoundPlayer.EffSoundPlay(excelData_SoundInfo3._FileName);
			}
		}
	}

	/// <summary>
	/// Runs when the ball-lost delay ends. Unless the game is over, it clears both strike counters,
	/// refreshes the strike display and puts the main ball into Respawn.
	/// </summary>
	public void OnDone_BallLostDelay(TransformerEvent eventValue)
	{
		this._Timer_BallLostDelay.OnStop();
		if (!GameInfo._IsGameOver)
		{
			GameInfo._strikeCount = 0;
			GameInfo._continueStrikeCnt = 0;
			GUI_InGame script = AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
			if (script != null)
			{
				script.SetStrikeCnt(GameInfo._continueStrikeCnt);
			}
			this._BallObject.SetBallState(BallObject.eBallState.eBallState_Respawn);
		}
	}

	/// <summary>
	/// Clears the lost flag, so wall checks apply again.
	/// </summary>
	public void OnDone_BallRespawn()
	{
		this._IsBallLostState = false;
	}

	/// <summary>
	/// Adds move animations to the base movement: a positive x step plays LMove, a negative one
	/// plays RMove, and zero plays neither.
	/// </summary>
	protected override Vector3 Update_CharacterMove(Character character)
	{
		Vector3 result = base.Update_CharacterMove(character);
		if (character.GetCharacterType() == eCharacterType.eCharacter_Player)
		{
			Character_Player character_Player = character as Character_Player;
			if (result.x > 0f)
			{
				((Action_Pattern_Player)character_Player.GetAction_Pattern()).OnAnimPlay_LMove();
			}
			else if (result.x < 0f)
			{
				((Action_Pattern_Player)character_Player.GetAction_Pattern()).OnAnimPlay_RMove();
			}
		}
		return result;
	}

	public BallObject GetBallObject()
	{
		return this._BallObject;
	}

	public Player_Around GetPlayer_Around()
	{
		return this._Player_Around;
	}

	/// <summary>
	/// Forces a garbage collection and unloads unreferenced assets before play begins.
	/// </summary>
	public void OnGameReady()
	{
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	public override void OnGameStart()
	{
		// Update takes no ball input until this flag is set.
		this._IsInGameStart = true;
	}

	/// <summary>
	/// Records the game-over type, ends enemy and game events, and plays the player's game-over
	/// animation. The ball is hidden and reset to Ready for every type except Ball_Pass.
	/// </summary>
	public override void OnGameOver(eGameOverType eType)
	{
		GameInfo._eGameOverType = eType;
		GameInfo._IsGameOver = true;
		AppInstance.Instance._EnemyManager.OnWin();
		AppInstance.Instance._EnemyManager.OnGameOver();
		AppInstance.Instance._GameEventManager.RemoveGameEventAll();
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		((Action_Pattern_Player)character_Player.GetAction_Pattern()).OnAnimPlay_GameOver(eType);
		character_Player.SetActive_Used_Skill_Attack(false);
		if (eType != eGameOverType.eGameOver_Ball_Pass)
		{
			this._BallObject.SetBallState(BallObject.eBallState.eBallState_Ready);
			this._BallObject.SetVisible(false);
		}
	}

	/// <summary>
	/// Hides only the main ball. The extras keep their state and visibility.
	/// </summary>
	public override void SetBallHide()
	{
		this._BallObject.SetBallState(BallObject.eBallState.eBallState_Ready);
		this._BallObject.SetVisible(false);
	}

	/// <summary>
	/// Resets game-over, spin and aiming state for a continue, then starts the player at the fourth
	/// spin threshold.
	/// </summary>
	public override void OnInGameContinue()
	{
		base.OnInGameContinue();
		GameInfo._IsGameOver = false;
		GameInfo._CurrSpinPoint = 0;
		GameInfo._SpinMultiplyScore = 1;
		this._IsBallClick = false;
		// A fresh timer discards any pending player rotation reset.
		this._Timer_ForcePlayerRot = new Transformer_Scalar(0f);
		this._IsBallLostState = false;
		// EraseSpin below resets the flag and multiplier anyway. It also zeroes _PrevSpinMultiple,
		// so the SetSpinValue after it can activate spin again.
		this._IsSpinActive = true;
		this._IsZeroAngle = false;
		this._ZeroAngleTrans = 0f;
		this.EraseSpin();
		// With ascending thresholds, _LimitSpinPoint[3] falls in the band that gives multiplier 5,
		// so the continue starts with spin active. The array must have at least 4 entries.
		this.SetSpinValue(GameDefine._LimitSpinPoint[3]);
		GUI_InGame script = AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
		if (script != null)
		{
			script.SetVisible_SpineGauge(true);
		}
	}

	/// <summary>
	/// The main ball. It is replaced by the last extra when it leaves through the far wall while
	/// extras exist.
	/// </summary>
	private BallObject _BallObject;

	/// <summary>
	/// Extra balls only. The main ball is never in this list.
	/// </summary>
	private List<BallObject> _ExtraBallObjectList = new List<BallObject>();

	/// <summary>
	/// Ground point where the aiming press began, with y zeroed. It is the origin for the drag
	/// angle.
	/// </summary>
	private Vector3 _BallPrevPos = Vector3.zero;

	private Player_Around _Player_Around;

	/// <summary>
	/// True from the aiming press until release.
	/// </summary>
	private bool _IsBallClick;

	private Transformer_Scalar _Timer_ForcePlayerRot = new Transformer_Scalar(0f);

	private Transformer_Scalar _Timer_BallLostDelay = new Transformer_Scalar(0f);

	/// <summary>
	/// True from the last ball's loss until respawn or an enemy hit. While set, wall checks are
	/// skipped.
	/// </summary>
	private bool _IsBallLostState;

	private bool _IsSpinActive;

	private ArrowDirection _ArrowDirection;

	private bool _IsInGameStart;

	/// <summary>
	/// True while a random angle is cached for a zero drag offset.
	/// </summary>
	private bool _IsZeroAngle;

	/// <summary>
	/// The cached random launch angle in degrees, reused while the drag offset stays exactly zero.
	/// </summary>
	private float _ZeroAngleTrans;

	/// <summary>
	/// Set by a side strike from the player, and consumed by the next side-wall hit, which then
	/// sends the ball diagonally.
	/// </summary>
	private bool _IsBallBounce;

	/// <summary>
	/// Last multiplier that triggered ActiveSpin, with 0 meaning none. It keeps spin effects from
	/// being reapplied while the multiplier is unchanged.
	/// </summary>
	private int _PrevSpinMultiple;

	private Vector3 _BallRunPrevPos = Vector3.zero;
}
