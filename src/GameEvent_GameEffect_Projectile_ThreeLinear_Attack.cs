/*
 * Fires three projectiles in a fan at -12, 0 and 12 degrees of yaw from a launch point, once
 * OnDone_Attack is called with that point. Each projectile owns a straight-line position timeline
 * and an optional flying particle. Update advances unfinished projectiles, moves and orients their
 * particles, and runs hit checks against the player or enemies, depending on the effect data's
 * target. On arrival, a projectile's particle is removed, the projectile is marked complete, and
 * OnCheckDone_Projectile decides whether the whole attack is finished.
 */
using UnityEngine;

public class GameEvent_GameEffect_Projectile_ThreeLinear_Attack : GameEvent_GameEffect_Projectile
{
	public class ProjectileInfo : GameEvent_GameEffect_Projectile.ProjectileInfo_Base
	{
		/// <summary>
		/// Straight-line timeline from the launch point to this projectile's target point.
		/// </summary>
		public Transformer_Scalar3 _Pos_Projectile = new Transformer_Scalar3( new Vector3(0f,0f,0f) );
	}
	
	/// <summary>
	/// Yaw offsets in degrees around the world Y axis, set in the constructor.
	/// </summary>
	float[] _Angles = new float[3];

	public GameEvent_GameEffect_Projectile_ThreeLinear_Attack( Character character, ExcelData_EffectDataInfo EffectDataInfo, bool IsImmediateExecute )
	{
		_eGameEventType = eGameEventType.eGameEvent_Projectile_ThreeLinear_Attack;

		Initialize( character, EffectDataInfo, IsImmediateExecute );

		
		_Angles[ 0 ] = -12f;
		_Angles[ 1 ] = 0f;
		_Angles[ 2 ] = 12f;
	}

	public override void Update()
	{
		foreach( ProjectileInfo projectile in _ProjectileInfoList )
		{
			if ( projectile._IsComplete == false )
			{
				// Each projectile's time is scaled by the owning character's game process speed.
				projectile._Pos_Projectile.Update(Time.deltaTime * Helper.GetCharacterGameProcessSpeed( _Character_Agent ) );
				if ( projectile._FX_EffectParticle_Projectile != null )
				{
					Vector3 vCurrPos = projectile._Pos_Projectile.GetCurScalar3();

					projectile._FX_EffectParticle_Projectile.SetPosition( vCurrPos );
					
					// The travel direction is taken from last frame's position. The particle is
					// rotated so its -Z axis points along that direction.
					Vector3 vLookDir = vCurrPos - projectile._vPrevPos;
					vLookDir.Normalize();
					Quaternion quat = Quaternion.FromToRotation( new Vector3(0,0,-1), vLookDir );
					projectile._FX_EffectParticle_Projectile.SetRotation( quat );
					projectile._vPrevPos = vCurrPos;

					// Hit checks run only while the projectile's particle exists.
					if ( _ExcelData_EffectDataInfo != null )
					{
						switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
						{
						case eGameEffectTarget.Player:
							Check_Player( projectile );
							break;
						
						case eGameEffectTarget.Enemy:
							Check_Enemy( projectile );
							break;
						}
					}
					
				}
			}
		}
	}

	protected override void OnDone_Attack( Vector3 vCurrPos )
	{
		for( int i = 0; i < 3; i ++ )
		{
			float angle = _Angles[ i ];
			ProjectileInfo projectileInfo = new ProjectileInfo();
			_ProjectileInfoList.Add( projectileInfo );

			// Seeding the previous position with the launch point makes the first frame's
			// direction run from the launch point.
			projectileInfo._vPrevPos = vCurrPos;

			Vector3 vTargetPos = Vector3.zero;

			switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
			{
				case eGameEffectTarget.Player:
				{
					Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();				
					if ( player != null )
					{
						// Player target: the fan is centred on +Z. Its length is the distance from
						// the launch point to a point 600 units past the player along Z. Example:
						// launch (0,50,0) with player at the origin gives about 602.1, so the
						// centre shot ends near (0,50,602.1). If no player is found, the target
						// stays at the world origin.
						Vector3 vDirAxxis = new Vector3(0,0,1);
						Quaternion quat = Quaternion.AngleAxis( angle, new Vector3(0,1,0) );
	
						float fLength = Vector3.Distance( vCurrPos, player.GetPosition() + new Vector3(0,0, 600 ) );
						vDirAxxis = quat * vDirAxxis;
						vDirAxxis.Normalize();
						vTargetPos = vCurrPos + vDirAxxis * fLength;
						// Keeping the launch height makes every shot fly level.
						vTargetPos.y = vCurrPos.y;
					}
				}
				break;
			case eGameEffectTarget.Enemy:
				{
					// Enemy target: the fan is centred on -Z, and its length comes from
					// _AttackLength in the effect data.
					Vector3 vDirAxxis = new Vector3(0,0,-1);
					Quaternion quat = Quaternion.AngleAxis( angle, new Vector3(0,1,0) );
					vDirAxxis = quat * vDirAxxis;
					vDirAxxis.Normalize();
					vTargetPos = vCurrPos + vDirAxxis * _ExcelData_EffectDataInfo._AttackLength;
					vTargetPos.y = vCurrPos.y;
				}
				break;
			}

			float fProjectilePlayTime = 0f;
			// A projectile speed of 0 falls back to 500 units per second. Example: a 602.1 unit
			// flight takes about 1.2 seconds.
			if ( _ExcelData_EffectDataInfo._ProjectileSpeed == 0f )
			{
				fProjectilePlayTime = Vector3.Distance( vCurrPos, vTargetPos ) / 500f;
			}
			else
			{
				fProjectilePlayTime = Vector3.Distance( vCurrPos, vTargetPos ) / _ExcelData_EffectDataInfo._ProjectileSpeed;
			}

			projectileInfo._Pos_Projectile.OnResetEvent();
			projectileInfo._Pos_Projectile.OnResetCallback();
			projectileInfo._Pos_Projectile.OnStop();
			TransformerEvent_Scalar3 transformEvent = null;
			// The ProjectileInfo is carried on both keys so OnDone_Arrive can recover which
			// projectile landed.
			transformEvent = new TransformerEvent_Scalar3( 0f, vCurrPos, projectileInfo );
			projectileInfo._Pos_Projectile.AddEvent( transformEvent );
			transformEvent = new TransformerEvent_Scalar3( fProjectilePlayTime, vTargetPos, projectileInfo );
			projectileInfo._Pos_Projectile.AddEvent( transformEvent );
			projectileInfo._Pos_Projectile.SetCallback( null, OnDone_Arrive );
			projectileInfo._Pos_Projectile.OnPlay();

			string particleNameProjectile_Shoot = _ExcelData_EffectDataInfo._ProjectileShotParticle;
			string particleNameProjectile = _ExcelData_EffectDataInfo._ProjectileParticle;

			// An empty name means no particle. The shot particle is spawned at the launch point
			// and not kept.
			if ( particleNameProjectile_Shoot != string.Empty )
			{
				AppInstance.Instance._ParticleManager.LoadParticleSystem( particleNameProjectile_Shoot, vCurrPos, null );
			}

			if ( particleNameProjectile != string.Empty )
			{
				// The projectile's info is passed as the particle's parameter data. When the
				// particle loads with a SphereCollider, the callback copies the collider's radius
				// onto that info.
				projectileInfo._FX_EffectParticle_Projectile = AppInstance.Instance._ParticleManager.LoadParticleSystem( particleNameProjectile,projectileInfo, vCurrPos, ( ParticleInfo info )=>
					{
						if ( info != null )
						{
							SphereCollider sphereCollider = info.GetGameObject().GetComponent<SphereCollider>();
							if ( sphereCollider != null )
							{
							    projectileInfo = info.GetParametaData() as ProjectileInfo;

								projectileInfo._Projectile_Radius = sphereCollider.radius;
							}
						}
					} );
			}
		}	
	}

	public void OnDone_Arrive( TransformerEvent eventValue )
	{
		// The payload set on the timeline keys is cast back to the projectile.
		ProjectileInfo runtimeData = (ProjectileInfo)eventValue._object;

		AppInstance.Instance._ParticleManager.RemoveParticleInfo( runtimeData._FX_EffectParticle_Projectile );
		runtimeData._FX_EffectParticle_Projectile = null;

		// Complete projectiles are skipped by Update; OnCheckDone_Projectile then checks the rest
		// of _ProjectileInfoList.
		runtimeData._IsComplete = true;

		OnCheckDone_Projectile();
	}
}
