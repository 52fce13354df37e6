/*
 * Moves a point along an arc from a start position to a target position. One transformer
 * interpolates the position over the flight time. A second sweeps an angle whose sine, multiplied
 * by a computed height, replaces the y coordinate on each Update. OnStart loads both transformers
 * only when coming from the stopped state, so resuming after a pause continues the same flight.
 * When the angle transformer completes, the point is set to the target and the callback receives
 * this generator, whose attached object is available through GetParametaData.
 */
using UnityEngine;

//http://answers.unity3d.com/questions/24991/how-to-make-a-rigidbody-follow-a-parabola.html

public class ArchGenerator
{
	public delegate void OnDone_ArchGenerator(ArchGenerator archGenerator);

	public enum eState
	{
		eState_Playing,
		eState_Stop,
		eState_Pause,
	};

	public enum eHeightState
	{
		eHeightState_Equal,
		eHeightState_Start,
		eHeightState_Target,
		eHeightState_Max,
	}

	public enum eCalculateType
	{
		eCalculate_Speed,	// Distance / Speed = Time
		eCalculate_Time,	// Time
	}
	
	OnDone_ArchGenerator _Callback = null;

	eState _eState = eState.eState_Stop;

	Vector3 _vStartPos = Vector3.zero;

	Vector3 _vTargetPos = Vector3.zero;

	Transformer_Scalar _Angle = new Transformer_Scalar(0.0f);
	float _Height = 0.0f;

	Vector3 _CurrPos = Vector3.zero;
	Transformer_Scalar3 _Pos = new Transformer_Scalar3(Vector3.zero);

	eHeightState _eHeightState;

	/// <summary>
	/// Arc height per unit of horizontal distance.
	/// </summary>
	float _AngleRate = 0.0f;

	object _object;

	eCalculateType _eCalculateType = eCalculateType.eCalculate_Speed;
	/// <summary>
	/// Speed in units per second or total seconds, depending on _eCalculateType.
	/// </summary>
	float _CalcuTypeValue = 10.0f;
	
	public ArchGenerator()
	{
	}

	public ArchGenerator(Vector3 vStartPos, Vector3 vTargetPos, float AngleRate, eCalculateType eCalcuType, float CalcuTypeValue)
	{
		_vStartPos = vStartPos;
		_vTargetPos = vTargetPos;
		_AngleRate = AngleRate;
		_eCalculateType = eCalcuType;
		_CalcuTypeValue = CalcuTypeValue;
	}

	public ArchGenerator(Vector3 vStartPos, Vector3 vTargetPos, float AngleRate, eCalculateType eCalcuType, float CalcuTypeValue, object ob)
	{
		_vStartPos = vStartPos;
		_vTargetPos = vTargetPos;
		_AngleRate = AngleRate;
		_eCalculateType = eCalcuType;
		_CalcuTypeValue = CalcuTypeValue;
		_object = ob;
	}
	
	public void Update(float DeltaTime)
	{
		if (eState.eState_Playing == _eState) {
			_Pos.Update(DeltaTime);
			_CurrPos = _Pos.GetCurScalar3();
		
			_Angle.Update(DeltaTime);
			float Angle = _Angle.GetCurScalar();
		
			// sin is 0 at both 0 and π, so the offset starts at the base height, rises, and can
			// return to it by the end of the sweep.
			float CalValue = Mathf.Sin(Angle) * _Height;
		
			// When the start is level with or higher than the target, the base is the target
			// height and the angle starts at asin(drop/H), so the arc begins exactly at the start
			// height. When the target is higher, the base is the start height and the sweep ends
			// early, where the offset equals the rise.
			if (eHeightState.eHeightState_Equal == _eHeightState ||
			    eHeightState.eHeightState_Start == _eHeightState) {
				_CurrPos.y = _vTargetPos.y + CalValue;
			} else if (eHeightState.eHeightState_Target == _eHeightState) {
				_CurrPos.y = _vStartPos.y + CalValue;
			}
		}
	}

	void Load(Vector3 vStartPos, Vector3 vTargetPos, float AngleRate, float CalcuTypeValue)
	{
		// Only the horizontal distance counts toward travel time and arc height.
		Vector3 vDiff = vTargetPos - vStartPos;
		vDiff.y = 0.0f;
		float Distance = Vector3.Distance(Vector3.zero, vDiff);

		float Time = 0.0f;
		switch (_eCalculateType) {
		case eCalculateType.eCalculate_Speed:
			// Example: 20 units at speed 10 gives 2 seconds.
			Time = Distance / CalcuTypeValue;
			break;

		case eCalculateType.eCalculate_Time:
			Time = CalcuTypeValue;
			break;
		}

		float StartCal = 0.0f;
		float TargetCal = Mathf.PI;

		if (vStartPos.y == vTargetPos.y) {
			_eHeightState = eHeightState.eHeightState_Equal;

			StartCal = 0;
			TargetCal = Mathf.PI;	//180

			// Example: AngleRate 0.5 over 10 units gives a peak 5 above both ends.
			float H = AngleRate * Distance;
			
			_Height = H;

		} else if (vStartPos.y > vTargetPos.y) {
			_eHeightState = eHeightState.eHeightState_Start;

			float H = AngleRate * Distance;
			
			// The peak is measured from the target, so the height adds the drop to the arc height.
			// Example: a drop of 3 with rate 0.5 over 10 gives H = 8 and a start angle of
			// asin(3/8).
			H += (vStartPos.y - vTargetPos.y);

			StartCal = Mathf.Asin( (vStartPos.y - vTargetPos.y) / H );
			TargetCal = Mathf.PI;

			_Height = H;

		} else if (vStartPos.y < vTargetPos.y) {
			_eHeightState = eHeightState.eHeightState_Target;

            float H = AngleRate * Distance;

            // When the rise is below the arc height, the sweep stops at π - asin(rise/H), where
            // sin*H equals the rise, so the point lands on the target height.
            if ((vTargetPos.y - vStartPos.y) < H)
            {
                StartCal = 0.0f;
                TargetCal = Mathf.PI - Mathf.Asin((vTargetPos.y - vStartPos.y) / H);
                _Height = H;
            }
            else
            {
                // Otherwise the ratio for asin would be 1 or more. Setting H just above the rise
                // keeps the ratio below 1 and gives a steep arc that ends just past its peak.
                H = (vTargetPos.y - vStartPos.y) + 0.2f;

                StartCal = 0.0f;

                TargetCal = Mathf.PI - Mathf.Asin ((vTargetPos.y - vStartPos.y)/  H);
                _Height = H;
            }

		}

		// Clears earlier events and callbacks so the new keyframes do not mix with a previous
		// flight's.
		_Pos.OnResetCallback ();
		_Pos.OnResetEvent ();
		_Pos.OnStop ();

		{
			TransformerEvent_Scalar3 Event = null;
			Event = new TransformerEvent_Scalar3 (0.0f, vStartPos);
			_Pos.AddEvent (Event);

			// Both transformers share the same end time, so the arc and the horizontal motion
			// finish together.
			Event = new TransformerEvent_Scalar3 (Time, vTargetPos);
			_Pos.AddEvent (Event);
		}

		_Angle.OnResetCallback ();
		_Angle.OnResetEvent ();
		_Angle.OnStop ();

		{
			TransformerEvent_Scalar Event = null;
			Event = new TransformerEvent_Scalar(0.0f, StartCal);
			_Angle.AddEvent(Event);
			
			Event = new TransformerEvent_Scalar(Time, TargetCal);
			_Angle.AddEvent(Event);
			// Only the angle transformer reports completion, and its end drives OnDone_Angle.
			_Angle.SetCallback(null, new Transformer.OnCompleteEventDone(OnDone_Angle));
		}
	}

	public void SetCallback(OnDone_ArchGenerator callback)
	{
		_Callback = callback;
	}

	public void OnStart()
	{
		// A pause leaves the state at Pause, so the transformers resume without reloading.
		if (_eState == eState.eState_Stop) {
			Load(_vStartPos, _vTargetPos, _AngleRate, _CalcuTypeValue);
		} 
	
		_Pos.OnPlay();
		_Angle.OnPlay ();
		
		_eState = eState.eState_Playing;
	}

	public void OnPause()
	{
		_eState = eState.eState_Pause;

		_Pos.OnPause();
		_Angle.OnPause ();
	}

	public void OnStop()
	{
		_eState = eState.eState_Stop;
		
		_Pos.OnStop ();
		_Angle.OnStop();
	}

	public Vector3 GetCurrPos()
	{
		return _CurrPos;
	}

	public object GetParametaData()
	{
		return _object;
	}

	public void OnDone_Angle(TransformerEvent eventValue)
	{
		// Sets the final position exactly to the target, independent of the last interpolated
		// value.
		_CurrPos = _vTargetPos;
		_Callback (this);
	}

};
