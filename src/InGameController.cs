/*
 * Provides the base for in-game controllers and the shared drag movement. While the left button is
 * held, each frame raycasts the pointer onto the LandScape layer and moves the character sideways
 * by the change between hits, keeping it inside the background bounds. Subclasses override the
 * empty virtual hooks, and SetStopMove and OnInGameContinue gate the movement.
 */
using UnityEngine;

public class InGameController {
	protected	bool					_LButtonDown;
	protected	Vector3					_PlayerPrevPos		= Vector3.zero;
	protected	Vector3					_currentPos			= Vector3.zero;
	protected	bool					_IsStopMove;
	private		float					_deltaAcc;
	protected	float					_deltaPos;
	protected	bool					_lerpMove;
	private		float					_currAcc;
	protected	float					_nextAccValue;
	protected	float					_invAcc;
	public		float					_tempAccel;

	public InGameController()
	{
	}

	public virtual void	Update()
	{
	}

	public virtual void CreateBallObject()
	{
	}

	/// <summary>
	/// On press, the anchor is set to where the ray hits the ground. On each later frame the x
	/// difference from the anchor is added to the character, and the anchor moves to the new hit.
	/// The result is clamped to the bounds inset by half the radius (min.x -5 with radius 1 keeps x
	/// at or above -4.5). It returns the displacement actually applied, or zero when nothing moved
	/// or nothing was hit.
	/// </summary>
	protected virtual Vector3	Update_CharacterMove( Character character )
	{
		if( Input.GetMouseButtonDown( 0 ))
		{
			_LButtonDown = true;
			Ray ray				= Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;

			LayerMask mask		= 1<<LayerMask.NameToLayer( "LandScape" );
			if( Physics.Raycast(ray, out hit, 1000000f, mask) )
			{
				_PlayerPrevPos = hit.point;
			}
		}
		else if( Input.GetMouseButtonUp(0) ) {
			// A release while movement is stopped leaves the button flag set; OnInGameContinue
			// clears both flags.
			if( _IsStopMove == false )
			{
				_LButtonDown = false;
			}
		}
		
		if( _IsStopMove == false && _LButtonDown )
		{
			Ray ray				= Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;

			LayerMask mask		= 1<<LayerMask.NameToLayer( "LandScape" );
			if( Physics.Raycast( ray, out hit, 1000000f, mask ) )
			{
				Vector3 colliderPos	= hit.point;

				// moveVector.y = 0으로 둔다.
				Vector3 moveVector	= colliderPos - _PlayerPrevPos;
				_PlayerPrevPos = colliderPos;

				Vector3 backGroundPosMin	= AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMin();
				Vector3 backGroundPosMax	= AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMax();

				Vector3 charPos				= character.GetPosition();
				Vector3 endPos				= new Vector3( charPos.x + moveVector.x, charPos.y, charPos.z );
				float charRadius			= character.GetRadius();
				if( backGroundPosMin.x + charRadius * 0.5f > endPos.x )
				{
					endPos.x = backGroundPosMin.x + charRadius * 0.5f;
				}
				if( backGroundPosMax.x - charRadius * 0.5f < endPos.x )
				{
					endPos.x = backGroundPosMax.x - charRadius * 0.5f;
				}

				// Recomputed after clamping, so callers get the applied move, with y and z at
				// zero.
				moveVector = endPos - charPos;
				character.SetPosition( endPos );

				return moveVector;
			}
		}
		return Vector3.zero;
	}

	public virtual void	SetStopMove( bool IsStopMove )
	{
		_IsStopMove	= IsStopMove;
	}

	public virtual void OnGameStart()
	{
	}

	public virtual void OnGameOver( eGameOverType eType )
	{
	}
	
	public virtual void OnInGameContinue()
	{
		_LButtonDown		= false;
		_IsStopMove		= false;
	}

	public virtual void	SetBallHide()
	{
	}
	
	public void OnGUI()
	{
	}
}
