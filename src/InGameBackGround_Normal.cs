/*
 * Builds the normal in-game stage from an asset bundle prefab and reads layout markers from its
 * children: the play-area collider, the player start, the enemy end line, the meteor start and end
 * points, and the fences. CreateBackGround queues the load, and OnCreate_InGameBackGround runs
 * when the bundle is ready and fills the fields that the getters and the lane math read, so those
 * must not be used before it completes. The lance and fence actions queue offset keyframes on
 * scalar transformers, and Update, called each frame, advances them and places each object
 * relative to its recorded start position.
 */
using UnityEngine;

public class InGameBackGround_Normal : InGameBackGround
{
	private ExcelData_ResourceDataInfo	_ResourceDataInfo;
	private GameObject					_GameObject_BG;
	private DataStack_ModeInfo			_DataStack_ModeInfo;

	private GameObject					_GameObject_Lance;
	/// <summary>
	/// Lance position captured in OnLanceAction; the animated y offset is added to this, never to
	/// the current position, so offsets do not accumulate.
	/// </summary>
	private Vector3						_InitLancePos			= Vector3.zero;
	private Transformer_Scalar			_Pos_Lance				= new Transformer_Scalar(0f);

	private GameObject					_GameObject_Fence_Left;
	private GameObject					_GameObject_Fence_Right;
	private Transformer_Scalar			_Pos_Fence_Left			= new Transformer_Scalar(0f);
	private Transformer_Scalar			_Pos_Fence_Right		= new Transformer_Scalar(0f);
	/// <summary>
	/// Fence start positions captured on load; the shake offsets in Update are applied on x
	/// relative to these.
	/// </summary>
	private Vector3						_InitPos_Fence_Left		= Vector3.zero;
	private Vector3						_InitPos_Fence_Right	= Vector3.zero;

	/// <summary>
	/// World z of the EnemyEndLine child; it is a position, not a difference between two points.
	/// </summary>
	private float						_EnemyEndLineInterval;
	/// <summary>
	/// Row 0 holds Meteo_Start_01 to Meteo_Start_05 and row 1 holds Meteo_End_01 to Meteo_End_05,
	/// all in world space.
	/// </summary>
	private Vector3[,]					_Pos_Meteos				= new Vector3[2, 5];

	/// <summary>
	/// One start position per enemy lane, filled by SetMinMax from the collider bounds.
	/// </summary>
	private Vector3[]					_vEnemyStartPos			= new Vector3[GameDefine._InGameEnemyMaxLine];
	

	public InGameBackGround_Normal()
	{
	}

	/// <summary>
	/// Each block is skipped while its object is null; the lance is only looked up in
	/// OnLanceAction, so it stays still until that call.
	/// </summary>
	public override void Update()
	{
		if( _GameObject_Lance != null )
		{
			_Pos_Lance.Update( Time.deltaTime );

			float curr = _Pos_Lance.GetCurScalar();
			Vector3 NewPos = _InitLancePos;
			NewPos.y += curr;
			_GameObject_Lance.transform.position = NewPos;
		}

		if( _GameObject_Fence_Left != null )
		{
			_Pos_Fence_Left.Update( Time.deltaTime );

			float curr = _Pos_Fence_Left.GetCurScalar();
			Vector3 NewPos = _InitPos_Fence_Left;
			NewPos.x += curr;
			_GameObject_Fence_Left.transform.position = NewPos;
		}

		if( _GameObject_Fence_Right != null )
		{
			_Pos_Fence_Right.Update( Time.deltaTime );

			float curr = _Pos_Fence_Right.GetCurScalar();
			Vector3 NewPos = _InitPos_Fence_Right;
			NewPos.x += curr;
			_GameObject_Fence_Right.transform.position = NewPos;
		}
	}

	public void		CreateBackGround( uint ResourceID, DataStack_ModeInfo dataStack_ModeInfo )
	{
		_DataStack_ModeInfo	= dataStack_ModeInfo;
		// Row describing the background prefab; its path and name are used both to queue the load
		// and, later, to find the asset inside the block.
		_ResourceDataInfo	= ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>().FindResourceDataInfo( ResourceID );

		AssetBundleBlock assetBundleBlock;

		// The file is queued only when Begin returns false; the callback is attached in either
		// case, and End closes the block opened by Begin.
		if( AppInstance.Instance._AssetBundleLoadManager.Begin( out assetBundleBlock, "Ignore" ) == false )
		{
			AppInstance.Instance._AssetBundleLoadManager.LoadAssetBundleFile( _ResourceDataInfo._FilePath, _ResourceDataInfo._FileName, "prefab", _ResourceDataInfo._Version );
		}

		assetBundleBlock.AddCallback( new AssetBundleBlock.LOAD_DELEGATE( OnCreate_InGameBackGround ) );

		AppInstance.Instance._AssetBundleLoadManager.End();
	}

	public void		OnCreate_InGameBackGround( AssetBundleBlock assetBundleBlock )
	{
		// The handler is detached first so the block no longer refers to it once loading has
		// finished.
		assetBundleBlock.ReleaseCallback( new AssetBundleBlock.LOAD_DELEGATE( OnCreate_InGameBackGround ) );
	
		UnityEngine.Object resource		= assetBundleBlock.FindAsset( _ResourceDataInfo._FilePath, _ResourceDataInfo._FileName );
		InGame inGame					= AppInstance.Instance._SceneManager.GetScene_InGame();
		MyInfo		myInfo				= AppInstance.Instance._MyInfo;

		if( resource != null )
		{
			// Any previously built background is destroyed before the new instance replaces the
			// reference.
			if( _GameObject_BG != null )
			{
				GameObject.DestroyImmediate( _GameObject_BG, true );
			}

			_GameObject_BG = GameObject.Instantiate( resource ) as GameObject;
			GameObject gameObject = Helper.FindChildGameObject( _GameObject_BG, "BoundingBox" );

			// A BoundingBox child with a BoxCollider is required; GetMin, GetMax and the lane math
			// all read this collider.
			_InGameCollider = gameObject.GetComponent<BoxCollider>();
			SetMinMax( _InGameCollider.bounds.min, _InGameCollider.bounds.max );
			
			GameObject cha01_box = Helper.FindChildGameObject( _GameObject_BG, "Cha01_box" );
			if( cha01_box != null )
			{
				Vector3 WorldPosition = cha01_box.transform.position;
				// Only x is replaced by the centre of the play area, keeping the marker's y and z;
				// for bounds from -5 to 5 on x the player starts at x 0.
				WorldPosition.x = _InGameCollider.bounds.min.x + (_InGameCollider.bounds.max.x - _InGameCollider.bounds.min.x) * 0.5f;
				_PlayerInitPos = WorldPosition;
			}

			GameObject enemySetting = Helper.FindChildGameObject( _GameObject_BG, "EnemyEndLine" );
			_EnemyEndLineInterval = enemySetting.transform.position.z;
			
			GameObject meteoStart = null;
			for( int i = 0; i < 2; i++ )
			{
				for( int k = 0; k < 5; k++ )
				{
					string str = string.Empty;
					if( i == 0 )
					{
						// For k from 0 to 4 this gives names ending 01 to 05; every one of the ten
						// marker children must exist, because the position is read without a null
						// check.
						str = string.Format( "Meteo_Start_0{0}", k + 1);
					}
					if( i == 1 )
					{
						str = string.Format( "Meteo_End_0{0}", k + 1);
					}
					meteoStart = Helper.FindChildGameObject( _GameObject_BG, str );
					_Pos_Meteos[ i, k ] = meteoStart.transform.position;
				}
			}

			_GameObject_Fence_Left	= Helper.FindChildGameObject( _GameObject_BG, "Left" );
			_GameObject_Fence_Right	= Helper.FindChildGameObject( _GameObject_BG, "Right" );

			_InitPos_Fence_Left	= _GameObject_Fence_Left.transform.position;
			_InitPos_Fence_Right	= _GameObject_Fence_Right.transform.position;

			// Tells the in-game scene that the background part of its start-up loading is done.
			AppInstance.Instance._SceneManager.GetScene_InGame().LoadingComplete_AssetBundle( eInGameStartAssetBundleType.eInGameStartAssetBundle_BG );
		}
	}

	/// <summary>
	/// Splits the width left after a margin on each side into equal lanes, placing lane 0 on the
	/// right and stepping left. Example: min.x -5, max.x 5, margin 1, four lanes gives width 2 and
	/// half width 1, so the lanes sit at x 3, 1, -1 and -3, all _EnemyStartPosInterval in front of
	/// min.z.
	/// </summary>
	private void	SetMinMax( Vector3 vMin, Vector3 vMax )
	{
		float startX = ( vMax.x - vMin.x - GameDefine._EnemyBackGroundMargin * 2 ) / GameDefine._InGameEnemyMaxLine;
		float halfStartX = startX * 0.5f;

		_vEnemyStartPos[ 0 ] = new Vector3( vMax.x - halfStartX - GameDefine._EnemyBackGroundMargin, 0f, vMin.z - GameDefine._EnemyStartPosInterval );
		for( int i = 1; i < GameDefine._InGameEnemyMaxLine; i++ )
		{
			_vEnemyStartPos[ i ]	= _vEnemyStartPos[ i - 1 ] - new Vector3( startX, 0f, 0f );
		}
	}

	/// <summary>
	/// Same lane layout as SetMinMax, but for a lane count chosen by the caller and computed from
	/// the current collider bounds; nLine 0 is the rightmost lane and each step moves one lane
	/// width to the left.
	/// </summary>
	public Vector3	GetEnemyCharacterStartPos( int MaxLine, int nLine )
	{
		float startX = ( GetMax().x - GetMin().x - GameDefine._EnemyBackGroundMargin * 2 ) / MaxLine;
		float halfStartX = startX * 0.5f;
		
		Vector3 StartPos = new Vector3( GetMax().x - halfStartX - GameDefine._EnemyBackGroundMargin, 0f, GetMin().z - GameDefine._EnemyStartPosInterval );
		StartPos.x -= startX * nLine;
		return StartPos;
	}

	/// <summary>
	/// Keyframes raise the lance on y: the offset is 0 at mark 0.5, then 130, 115 and 130 at 0.8,
	/// 0.85 and 0.9, which overshoots and settles.
	/// </summary>
	public void	OnLanceAction()
	{
		_GameObject_Lance	= Helper.FindChildGameObject( _GameObject_BG, "Lance" );
		_InitLancePos		= _GameObject_Lance.transform.position;

		TransformerEvent_Scalar newTE = null;

		// This first event carries true as its object, and OnDone_InGameStartSound plays the sound
		// only for an event whose object is boxed true.
		newTE = new TransformerEvent_Scalar( 0.5f, 0f, true );
		_Pos_Lance.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.8f, 130f );
		_Pos_Lance.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.85f, 115f );
		_Pos_Lance.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.9f, 130f );
		_Pos_Lance.AddEvent( newTE );

		_Pos_Lance.SetCallback( OnDone_InGameStartSound, null );
		_Pos_Lance.OnPlay();
	}

	public void	OnFence_LeftAction()
	{
		// The transformer is reset and stopped before new keyframes are added, so each call plays
		// the shake sequence from its start.
		_Pos_Fence_Left.OnResetCallback();
		_Pos_Fence_Left.OnResetEvent();
		_Pos_Fence_Left.OnStop();

		TransformerEvent_Scalar newTE = null;

		// The x offset swings +1.5, -1.5, +0.5, -0.5 and ends at 0, so the fence comes back to its
		// start position.
		newTE = new TransformerEvent_Scalar( 0.05f, 1.5f );
		_Pos_Fence_Left.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.1f, -1.5f );
		_Pos_Fence_Left.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.15f, 0.5f );
		_Pos_Fence_Left.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.2f, -0.5f );
		_Pos_Fence_Left.AddEvent( newTE );

		newTE = new TransformerEvent_Scalar( 0.25f, 0f );
		_Pos_Fence_Left.AddEvent( newTE );
		
		_Pos_Fence_Left.OnPlay();
	}
	
	public void	OnFence_RightAction()
	{
		// Same shake as the left fence, applied to the right one.
		_Pos_Fence_Right.OnResetCallback();
		_Pos_Fence_Right.OnResetEvent();
		_Pos_Fence_Right.OnStop();

		TransformerEvent_Scalar newTE = null;
		
		newTE = new TransformerEvent_Scalar( 0.05f, 1.5f );
		_Pos_Fence_Right.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.1f, -1.5f );
		_Pos_Fence_Right.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.15f, 0.5f );
		_Pos_Fence_Right.AddEvent( newTE );
		
		newTE = new TransformerEvent_Scalar( 0.2f, -0.5f );
		_Pos_Fence_Right.AddEvent( newTE );

		newTE = new TransformerEvent_Scalar( 0.25f, 0f );
		_Pos_Fence_Right.AddEvent( newTE );
		
		_Pos_Fence_Right.OnPlay();
	}

	public void OnDone_InGameStartSound( int index, TransformerEvent eventValue )
	{
		if( eventValue._object != null && (bool)eventValue._object )
		{
			// Looks up sound row 10 and plays it only if that row exists.
			ExcelData_SoundInfo excelData_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo( 10 );
			if( excelData_SoundInfo != null )
			{
				AppInstance.Instance._SoundPlayer.EffSoundPlay( excelData_SoundInfo._FileName );
			}
		}
	}
	
	public float	GetEnemyEndLineInterval()
	{
		return _EnemyEndLineInterval;
	}
	
	/// <summary>
	/// Start selects the row (0 for start points, 1 for end points) and Index selects 0 to 4;
	/// values outside these ranges throw IndexOutOfRangeException.
	/// </summary>
	public Vector3	GetMeteoPos( int Start, int Index )
	{
		return _Pos_Meteos[ Start, Index ];
	}
}
