using UnityEngine;

/// <summary>
/// Handle of one effect made by ParticleManager. Its object may be missing (no table row or
/// prefab) or gone, so every setter checks it; the lifetime runs either way, so the finished
/// callback still comes.
/// </summary>
public class ParticleInfo
{
	public delegate void	OnDoneParticle(ParticleInfo particleInfo);

	private GameObject		_GameObject;
	private object			_ParametaData;
	private EventInfo		_EventInfo			= null;
	private Vector3			_Position			= Vector3.zero;

	private float			_Duration			= 1.0f;
	private bool			_IsLoop				= false;
	private float			_PlayTime			= 0.0f;
	private bool			_IsPlaying			= false;
	private bool			_IsPause			= false;

	private OnDoneParticle	_OnDoneParticle		= null;
	private bool			_IsLoaded			= false;

	public ParticleInfo(GameObject gameObject, object ParametaData)
	{
		_GameObject		= gameObject;
		_ParametaData	= ParametaData;
		_IsLoaded		= (_GameObject != null);

		if (_GameObject != null)
		{
			ParticleLifeTime lifeTime = _GameObject.GetComponent<ParticleLifeTime>();
			if (lifeTime != null)
			{
				_Duration	= lifeTime._Duration;
				_IsLoop		= lifeTime._IsLoop;
			}
		}
	}
	public GameObject		GetGameObject()			{ return _GameObject; }
	public object			GetParametaData()		{ return _ParametaData; }
	public EventInfo		GetEventInfo()			{ return _EventInfo; }
	public void				SetEventInfo(EventInfo eventInfo)	{ _EventInfo = eventInfo; }
	public Vector3			GetPosition()			{ return _Position; }

	/// <summary>
	/// Called once, when a one-shot effect has played its duration.
	/// </summary>
	public void				SetCallback(OnDoneParticle onDoneParticle)
	{
		_OnDoneParticle = onDoneParticle;
	}

	public void				SetPosition(Vector3 vPos)
	{
		_Position = vPos;
		if (_GameObject != null)
		{
			_GameObject.transform.position = vPos;
		}
	}

	public void				SetRotation(Quaternion rot)
	{
		if (_GameObject != null)
		{
			_GameObject.transform.rotation = rot;
		}
	}

	public void				SetRotation(Vector3 vEuler)
	{
		SetRotation(Quaternion.Euler(vEuler));
	}

	public void				SetScale(float scale)
	{
		if (_GameObject != null)
		{
			_GameObject.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	/// <summary>
	/// Shows the effect and plays it from the start, or resumes it after OnPause.
	/// </summary>
	public void				OnPlay()
	{
		if (_IsPlaying == false)
		{
			_PlayTime = 0.0f;
		}
		_IsPlaying	= true;
		_IsPause	= false;

		if (_GameObject != null)
		{
			_GameObject.SetActive(true);
		}
	}

	public void				OnPause()
	{
		_IsPause = true;
	}

	/// <summary>
	/// Hides the effect and rewinds it; it stays until removed, ready for OnPlay.
	/// </summary>
	public void				OnStop()
	{
		_IsPlaying	= false;
		_IsPause	= false;
		_PlayTime	= 0.0f;

		if (_GameObject != null)
		{
			_GameObject.SetActive(false);
		}
	}

	/// <summary>
	/// True once a playing one-shot effect has run its duration.
	/// </summary>
	public bool				Update(float dt)
	{
		if (_IsPlaying == false || _IsPause || _IsLoop)
		{
			return false;
		}

		_PlayTime += dt;
		return _PlayTime >= _Duration;
	}

	/// <summary>
	/// The object was made and has since been destroyed from outside (a scene change).
	/// </summary>
	public bool				IsGone()
	{
		return _IsLoaded && _GameObject == null;
	}

	public void				OnDone()
	{
		if (_OnDoneParticle != null)
		{
			_OnDoneParticle(this);
		}
	}

	public void				Destroy()
	{
		_IsPlaying = false;
		if (_GameObject != null)
		{
			Object.Destroy(_GameObject);
		}
		_GameObject = null;
	}
}
