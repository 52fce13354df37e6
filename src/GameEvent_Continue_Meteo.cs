/*
 * Runs a five-meteor strike. Each meteor flies from a start point to an end point supplied by the
 * in-game background, and the arrivals are staggered. The constructor builds one position timeline
 * and one flying particle per meteor, stops the background sound and plays sound entry 15. Update
 * moves and orients the flying particles each frame. On arrival, a meteor's flying particle is
 * replaced by an impact particle at its end point. The meteor with index 4 arrives last; it
 * triggers OnMeteo_Entire on the enemy manager. When its impact effect completes, every particle
 * is removed and the event ends.
 */
using UnityEngine;

public class GameEvent_Continue_Meteo : GameEvent
{
	/// <summary>
	/// Both arrays are indexed by meteor number 0 to 4. A projectile slot is cleared on arrival,
	/// and the matching target slot is filled at the same time.
	/// </summary>
	private ParticleInfo[]			_ParticleInfo_Projectile	= new ParticleInfo[5];
	private ParticleInfo[]			_ParticleInfo_Target		= new ParticleInfo[5];

	/// <summary>
	/// One start-to-end timeline per meteor.
	/// </summary>
	private Transformer_Scalar3[]	_Pos						= new Transformer_Scalar3[5];
	
	public GameEvent_Continue_Meteo()
	{
		InGameBackGround_Normal inGameBG = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
		for( int i = 0; i < 5; i ++ )
		{
			_Pos[ i ]						= new Transformer_Scalar3( Vector3.zero );

			// First argument 0 gives meteor i's start point and 1 its end point; both are read
			// again in Update and on arrival.
			Vector3 vProjectile_Start 		= inGameBG.GetMeteoPos( 0, i );
			Vector3 vProjectile_End 		= inGameBG.GetMeteoPos( 1, i );
		
			TransformerEvent_Scalar3 transformEvent = null;
			// The meteor index is stored on each key as its payload, so OnDone_Arrive can tell
			// which meteor finished.
			transformEvent = new TransformerEvent_Scalar3( 0f, vProjectile_Start, i );
			_Pos[ i ].AddEvent( transformEvent );
			// Arrival times are 1.0, 1.2, 1.4, 1.6 and 1.8 seconds, so meteor 4 is always the last
			// to arrive.
			transformEvent = new TransformerEvent_Scalar3( i * 0.2f + 1f, vProjectile_End, i );
			_Pos[ i ].AddEvent( transformEvent );
			_Pos[ i ].SetCallback( null, OnDone_Arrive );
			_Pos[ i ].OnPlay();
			
			//Create Projectile Particle...
			_ParticleInfo_Projectile[ i ] = AppInstance.Instance._ParticleManager.LoadParticleSystem( "FX_Meteor01", vProjectile_Start, null );
		}

		AppInstance.Instance._SoundPlayer.StopBackGroundSound();
		// Sound entry 15 is played only if the sound table has it.
		ExcelData_SoundInfo dataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo( 15 );
		if ( dataInfo != null )
		{
			AppInstance.Instance._SoundPlayer.EffSoundPlay( dataInfo._FileName, false );	
		}
		
	}

	public override void Update()
	{
		InGameBackGround_Normal inGameBG = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
		// All meteors use the player's game process speed rather than a per-character speed.
		float deltaTime = Time.deltaTime * GameInfo._GameProcessSpeed_Player;

		for( int i = 0; i < 5; i ++ )
		{
			_Pos[ i ].Update( deltaTime );

			Vector3 vCurrPos = _Pos[ i ].GetCurScalar3();
			
			if ( _ParticleInfo_Projectile[ i ] != null )
			{
				Vector3 vProjectile_Start 	= inGameBG.GetMeteoPos( 0, i );
				Vector3 vProjectile_End 	= inGameBG.GetMeteoPos( 1, i );
				
				// The flying particle faces along the start-to-end direction, premultiplied by a
				// 90 degree turn about the world X axis.
				Vector3 vLookDir = vProjectile_End - vProjectile_Start;
				vLookDir.Normalize();
				Quaternion lookQuat = Quaternion.LookRotation( vLookDir );
				Quaternion upQuat = Quaternion.AngleAxis( 90, new Vector3( 1f, 0f, 0f ) ); 
				Quaternion resultQuat = upQuat * lookQuat;

				_ParticleInfo_Projectile[ i ].SetPosition( vCurrPos );
				_ParticleInfo_Projectile[ i ].SetRotation( resultQuat );
			}

			// After arrival, the impact particle is positioned from the same timeline each frame.
			if ( _ParticleInfo_Target[ i ] != null )
			{
				_ParticleInfo_Target[ i ].SetPosition( vCurrPos );
			}
		}
	}

	public void OnDone_Arrive( TransformerEvent eventValue )
	{
		InGameBackGround_Normal inGameBG = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
		// The payload set in the constructor is cast back to the meteor index.
		int index = (int)eventValue._object;
		//Particle Projectile Remove..
		AppInstance.Instance._ParticleManager.RemoveParticleInfo( _ParticleInfo_Projectile[ index ] );
		_ParticleInfo_Projectile[ index ] = null;

		Vector3 vProjectile_End 	= inGameBG.GetMeteoPos( 1, index );
		//Create Projectile Target Particle...
		_ParticleInfo_Target[ index ] = AppInstance.Instance._ParticleManager.LoadParticleSystem( "FX_Meteor02", vProjectile_End, null );

		// Only the last meteor's impact effect gets a completion callback, so the event ends once
		// that effect is done.
		if ( index == 4 )
		{
			_ParticleInfo_Target[ index ].SetCallback( OnDone_TargetEffect );
			AppInstance.Instance._EnemyManager.OnMeteo_Entire();
		}
	}

	public void OnDone_TargetEffect( ParticleInfo particleInfo )
	{
		// Empties both arrays for all five meteors before the event reports done.
		for( int i = 0; i < 5; i ++ )
		{
			AppInstance.Instance._ParticleManager.RemoveParticleInfo( _ParticleInfo_Projectile[ i ] );
			_ParticleInfo_Projectile[ i ] = null;

			AppInstance.Instance._ParticleManager.RemoveParticleInfo( _ParticleInfo_Target[ i ] );
			_ParticleInfo_Target[ i ] = null;
		}

		OnDone();
	}
}
