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

	// What play/'s screen shows of it: the effect a person sees, and where.
	public override string	Describe()
	{
		Vector3 p = transform.position;
		return string.Format( System.Globalization.CultureInfo.InvariantCulture, "particle at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z );
	}
}
