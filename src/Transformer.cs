using System.Collections.Generic;

/// <summary>
/// Keyframe timer and tween. Events sit at absolute times from the start, added in ascending
/// order; two events at one time make a jump. Nothing ticks a transformer but its owner's Update
/// call, and a new one waits for OnPlay.
/// </summary>
public abstract class Transformer
{
	public delegate void	OnOneEventDone(int Index, TransformerEvent eventValue);
	public delegate void	OnCompleteEventDone(TransformerEvent eventValue);

	protected List<TransformerEvent>	_EventList				= new List<TransformerEvent>();
	protected eTransformerState			_eTransformerState		= eTransformerState.eTransformerState_Stop;
	protected float						_CurTime				= 0.0f;
	protected int						_NextEventIndex			= 0;		// 다음에 지나갈 이벤트.
	private int							_ResetCount				= 0;		// 콜백 안에서 되감았는지 확인용.

	private OnOneEventDone				_OnOneEventDone			= null;
	private OnCompleteEventDone			_OnCompleteEventDone	= null;

	protected void		AddEvent(TransformerEvent eventValue)
	{
		_EventList.Add(eventValue);
	}

	public void			SetCallback(OnOneEventDone oneEventDone, OnCompleteEventDone completeEventDone)
	{
		_OnOneEventDone			= oneEventDone;
		_OnCompleteEventDone	= completeEventDone;
	}

	/// <summary>
	/// Starts, or resumes after OnPause. After the last event a transformer keeps its state
	/// (Complete) until OnStop rewinds it.
	/// </summary>
	public void			OnPlay()
	{
		_eTransformerState = eTransformerState.eTransformerState_Playing;
	}

	public void			OnPause()
	{
		if (_eTransformerState == eTransformerState.eTransformerState_Playing)
		{
			_eTransformerState = eTransformerState.eTransformerState_Pause;
		}
	}

	/// <summary>
	/// Halts and rewinds to time 0; the events and callbacks stay.
	/// </summary>
	public void			OnStop()
	{
		_eTransformerState	= eTransformerState.eTransformerState_Stop;
		_CurTime			= 0.0f;
		_NextEventIndex		= 0;
		_ResetCount++;
	}

	public void			OnResetEvent()
	{
		_EventList.Clear();
		_NextEventIndex		= 0;
		_ResetCount++;
	}

	public void			OnResetCallback()
	{
		_OnOneEventDone			= null;
		_OnCompleteEventDone	= null;
	}

	/// <summary>
	/// Advances the time while playing, then fires the per-event callback for each event passed
	/// and, once the last one is reached, the completion callback with that last event. A callback
	/// that rewinds or refills the transformer ends this update.
	/// </summary>
	public void			Update(float dt)
	{
		if (_eTransformerState != eTransformerState.eTransformerState_Playing)
		{
			return;
		}

		_CurTime += dt;

		int resetCount = _ResetCount;
		while (_NextEventIndex < _EventList.Count && _EventList[_NextEventIndex]._Time <= _CurTime)
		{
			int index = _NextEventIndex++;
			if (_OnOneEventDone != null)
			{
				_OnOneEventDone(index, _EventList[index]);
				if (resetCount != _ResetCount || _eTransformerState != eTransformerState.eTransformerState_Playing)
				{
					return;
				}
			}
		}

		if (_EventList.Count > 0 && _NextEventIndex >= _EventList.Count)
		{
			_eTransformerState = eTransformerState.eTransformerState_Complete;
			if (_OnCompleteEventDone != null)
			{
				_OnCompleteEventDone(_EventList[_EventList.Count - 1]);
			}
		}
	}

	public float		GetCurTime()
	{
		return _CurTime;
	}

	/// <summary>
	/// Index of the last event at or before the current time, or -1 before the first one.
	/// </summary>
	protected int		FindCurEventIndex()
	{
		int index = -1;
		for (int i = 0; i < _EventList.Count; ++i)
		{
			if (_EventList[i]._Time <= _CurTime)
			{
				index = i;
			}
			else
			{
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Where the current time sits: from event From (-1: the initial value at time 0) toward event
	/// To, Rate of the way there. With no events, or from the last one on, From and To are one.
	/// </summary>
	protected float		GetSegment(out int From, out int To)
	{
		int index = FindCurEventIndex();
		if (index < 0 && _EventList.Count > 0)
		{
			// A mover with one event slides from its initial value to it.
			From	= -1;
			To		= 0;
			return _CurTime / _EventList[0]._Time;
		}
		if (index < 0 || index == _EventList.Count - 1)
		{
			From	= index;
			To		= index;
			return 0.0f;
		}

		float startTime	= _EventList[index]._Time;
		float endTime	= _EventList[index + 1]._Time;
		From	= index;
		To		= index + 1;
		return (_CurTime - startTime) / (endTime - startTime);
	}
}
