/*
 * Holds one event parsed by EventInfoManager.LoadFile, which builds it and adds it to an
 * EventGroupInfo; all fields are set once in the constructor and only read afterwards.
 */
using UnityEngine;

/// <summary>
/// One animation event: its name and time in the clip, and the effect it plays at a bone.
/// </summary>
public class EventInfo
{
	private string		_EventName			= string.Empty;
	private float		_EventTime			= 0f;
	/// <summary>
	/// Empty when the file's field was "-", meaning no effect to play.
	/// </summary>
	private string		_EffectFileName		= string.Empty;
	private string		_BoneName			= string.Empty;
	private Vector3		_BonePosInterval	= Vector3.zero;
	private Vector3		_EffectRotation		= Vector3.zero;
	private bool		_IsEffectBoneFollow	= false;

	/// <summary>
	/// Stores values unchecked; LoadFile has already rejected negative times and unparsed vectors.
	/// </summary>
	public EventInfo( string EventName, float EventTime, string EffectFileName, string BoneName, Vector3 BonePosInterval, Vector3 EffectRotation, bool IsEffectBoneFollow )
	{
		_EventName			= EventName;
		_EventTime			= EventTime;
		_EffectFileName		= EffectFileName;
		_BoneName			= BoneName;
		_BonePosInterval	= BonePosInterval;
		_EffectRotation		= EffectRotation;
		_IsEffectBoneFollow	= IsEffectBoneFollow;
	}

	public string	GetEventName()
	{
		return _EventName;
	}

	public float	GetEventTime()
	{
		return _EventTime;
	}

	public string	GetEffectFileName()
	{
		return _EffectFileName;
	}

	public string	GetBoneName()
	{
		return _BoneName;
	}

	public Vector3	GetBonePosInterval()
	{
		return _BonePosInterval;
	}

	public Vector3	GetEffectRotation()
	{
		return _EffectRotation;
	}

	/// <summary>
	/// True only when the file's Follow field was exactly "Yes".
	/// </summary>
	public bool		IsEffectBoneFollow()
	{
		return _IsEffectBoneFollow;
	}
}
