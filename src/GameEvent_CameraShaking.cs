/*
 * Shakes a camera around its starting position for a given time, optionally with a blur effect
 * added to the camera. The constructor records the start position, and CreateShaking precomputes a
 * timeline of position offsets. Two helper ramps shape that timeline: intensity sets the gap
 * between offset keys, and amplitude sets their length. Update adds the current offset to the
 * recorded position every frame. When the timeline ends, the camera is put back at the recorded
 * position and the event finishes. OnDestroy removes the blur component.
 */
using UnityEngine;
using System;


public class GameEvent_CameraShaking : GameEvent
{
	//Camera
	private Camera 				_Camera;

	//Old Camera Start Position
	private Vector3 			_OriginPos = Vector3.zero;

	//Shaking time & Radius
	private float				_ShakingTime = 0.2f;
	/// <summary>
	/// Intensity at the start and end of the shake; a larger value gives a shorter gap between
	/// offset keys (gap = 0.03 / intensity).
	/// </summary>
	public float				_Intention_Start = 10;
	public float				_Intention_End = 5;
	/// <summary>
	/// Amplitude at the start and end of the shake; each offset's length is 0.3 times the current
	/// value.
	/// </summary>
	public float				_Interval_Start = 50;
	public float				_Interval_End = 10;

	//Blur
	private GrabPassBlur		_GrabPassBlur;

	//Move Position
	private Transformer_Scalar3	_Pos_Shaking = new Transformer_Scalar3( new Vector3(0f,0f,0f) );

	public GameEvent_CameraShaking( Camera camera, float shakingTime, float intention_Start, float intention_End, float interval_Start, float interval_End, bool IsBlurEffect = false, float bright = 1.0f, float accumValue = 1.0f )
	{
		_eGameEventType = eGameEventType.eGameEvent_CameraShaking;

		_Camera					= camera;
		// Captured once; every frame's position is this point plus the current offset, and it is
		// restored when the shake ends.
		_OriginPos				= _Camera.gameObject.transform.position;
		_ShakingTime			= shakingTime;
		_Intention_Start		= intention_Start;
		_Intention_End			= intention_End;
		_Interval_Start			= interval_Start;
		_Interval_End			= interval_End;
		
		CreateShaking();
		
		if ( IsBlurEffect )
		{
			_GrabPassBlur = _Camera.gameObject.AddComponent<GrabPassBlur>();
			_GrabPassBlur.Start_GrabPassBlur( shakingTime, bright, accumValue );
		}
	}
	
	public override void Update()
	{
		Vector3 currPosition = _OriginPos;

		// Advanced by unscaled Time.deltaTime, so the shake does not follow any character's game
		// process speed.
		_Pos_Shaking.Update( Time.deltaTime );
		Vector3 vShakingPos = _Pos_Shaking.GetCurScalar3();
		currPosition += vShakingPos;

		if ( _Camera != null )
		{
			_Camera.gameObject.transform.position = currPosition;
		}
	}	
	
	private void CreateShaking()
	{
		// Stops and empties the offset timeline and its callback before new keys are added.
		_Pos_Shaking.OnStop();
		_Pos_Shaking.OnResetEvent();
		_Pos_Shaking.OnResetCallback();

		TransformerEvent_Scalar transformEvent = null;
		TransformerEvent_Scalar3 transformEvent3 = null;


		//Control Trans Intention
		Transformer_Scalar trans_Intention = new Transformer_Scalar( _Intention_Start );
		// Intensity moves from _Intention_Start toward _Intention_End over _ShakingTime; the loop
		// below samples it at each key time.
		transformEvent = new TransformerEvent_Scalar( _ShakingTime, _Intention_End );
		trans_Intention.AddEvent( transformEvent );
		
		trans_Intention.OnPlay();

		//Control Trans Interval
		Transformer_Scalar trans_Interval = new Transformer_Scalar( _Interval_Start );
		transformEvent = new TransformerEvent_Scalar( _ShakingTime, _Interval_End );
		trans_Interval.AddEvent( transformEvent );
		
		trans_Interval.OnPlay();

		float				offTime 		= 0f;
		float				interval 		= 0f;
		float				accumTime		= 0f;
		bool				ActiveType		= true;
		Vector3				penultimate		= Vector3.zero;


		// Builds keys at increasing offTime until it passes _ShakingTime. A negative shaking time
		// adds no keys, leaving only the final zero key.
		while( offTime <= _ShakingTime )
		{
			// ActiveType starts true and is flipped before use, so the first key gets a random
			// direction and later keys alternate between a new random direction and the reverse of
			// the previous one.
			ActiveType = !ActiveType;
			
			accumTime += interval;

			float currIntention = trans_Intention.GetCurScalar();
			// Example: intensity 10 gives a 0.003 second gap, intensity 5 gives 0.006, so keys
			// grow sparser as intensity falls.
			interval = 0.03f / currIntention;

			float currInterval = trans_Interval.GetCurScalar();
			
			Vector3 shakingValue = new Vector3( 0f, 0f, 0f );

			if ( !ActiveType )
			{
				// The int overload of Random.Range returns values from -100 to 99. If all three
				// are 0, Normalize yields a zero vector and that key has no offset.
				float valueX = UnityEngine.Random.Range( -100, 100 );
				float valueY = UnityEngine.Random.Range( -100, 100 );
				float valueZ = UnityEngine.Random.Range( -100, 100 );
				
				shakingValue = new Vector3( valueX, valueY, valueZ );
				shakingValue.Normalize();
				// Example: amplitude 50 gives an offset of length 15, amplitude 10 gives length 3.
				shakingValue *= currInterval * 0.3f;
				
				penultimate = shakingValue;
			}
			else
			{
				// Mirrors the last random direction and rescales it to the current amplitude, so
				// the camera swings back across the origin.
				penultimate *= -1.0f;
				penultimate.Normalize();
				shakingValue = penultimate * currInterval * 0.3f;
			}

			transformEvent3 = new TransformerEvent_Scalar3( offTime, shakingValue );
			_Pos_Shaking.AddEvent( transformEvent3 );

			// Both ramps advance by the same gap, so the next key reads their values at its own
			// time.
			trans_Intention.Update( interval );
			trans_Interval.Update( interval );

			offTime += interval;
		}
		
		// A final zero offset after the last key brings the camera back to its origin before the
		// callback fires.
		transformEvent3 = new TransformerEvent_Scalar3( offTime, new Vector3( 0f, 0f, 0f ) );
		_Pos_Shaking.AddEvent( transformEvent3 );
		
		_Pos_Shaking.SetCallback( null, OnDone_Shaking );		
		_Pos_Shaking.OnPlay();
	}

	private void OnDone_Shaking( TransformerEvent eventValue )
	{
		// Returns the camera exactly to the recorded start position, whatever the last sampled
		// offset was.
		_Camera.gameObject.transform.position = _OriginPos;

		OnDone();
	}

	public override void OnDestroy()
	{
		UnityEngine.Object.Destroy( _GrabPassBlur );
		_GrabPassBlur = null;
	}
}
