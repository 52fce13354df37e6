using UnityEngine;

/// <summary>
/// How long a particle prefab plays, read by ParticleInfo (the engine stand-in has no particle
/// system). A looping effect plays until it is removed. A prefab without this component plays
/// once for the default duration.
/// </summary>
public class ParticleLifeTime : MonoBehaviour
{
	public float		_Duration		= 1.0f;
	public bool			_IsLoop			= false;
}
