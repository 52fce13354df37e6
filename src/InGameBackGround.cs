/*
 * Base for in-game backgrounds, reporting the play-area bounds from a box collider that subclasses
 * assign and a player start position.
 */
using UnityEngine;

public class InGameBackGround {
	protected BoxCollider			_InGameCollider;
	protected Vector3				_PlayerInitPos	= Vector3.zero;

	public InGameBackGround()
	{
	}

	public virtual void Update()
	{
	}

	public Vector3	GetMin()
	{
		return _InGameCollider.bounds.min;
	}

	public Vector3	GetMax()
	{
		return _InGameCollider.bounds.max;
	}

	public Vector3	GetPlayerStartPos()
	{
		return _PlayerInitPos;
	}
}
