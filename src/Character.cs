/*
 * Wraps one animated model in the scene. CreateCharacterProcess asks the asset bundle manager for
 * the model and its animation-event data. The load callback then builds the GameObject, registers
 * the event file, installs the object through SetCharacterGameObject and only then sets IsLoaded,
 * which CheckLoadComplete polls. Most position, animation, bone and damage methods do nothing or
 * return defaults until a GameObject is installed. Each frame, Update advances the timer that ends
 * non-looping clips, the action pattern, the link items, the ground shadow and the red damage
 * flash.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Character{

	/// <summary>
	/// Receives the character and the name of the non-looping clip that just ended; OnDone_Anim
	/// raises it.
	/// </summary>
	public delegate void OnDoneAnimComplete(Character character,string animName) ;
	
	/// <summary>
	/// Null until SetCharacterGameObject receives a model; nearly every accessor checks it and
	/// falls back to a default.
	/// </summary>
	protected GameObject				 	_CharacterGameObject = null;
	/// <summary>
	/// Updated every frame by Update when set, and handed to the AnimEventHandler that
	/// SetCharacterGameObject adds.
	/// </summary>
	protected Action_Pattern				_Action_Pattern		 = null ;
	protected string						_ModelFileName		 = string.Empty ;
	protected eCharacterType				_eCharacterType		 ;
	protected float							_Radius			= 0.0f ;
	protected float							_Height			= 0.0f ;
	/// <summary>
	/// Name of the clip AnimPlay last started; it stays empty until the first successful AnimPlay,
	/// which SetCurrentAnimSpeed and GetAnimTime treat as nothing playing.
	/// </summary>
	protected string						_CurrAnimName		= string.Empty ;
	/// <summary>
	/// When not empty, OnDone_Anim switches back to this clip in a loop after any non-looping clip
	/// ends.
	/// </summary>
	protected string						_BaseIdleAnimName	= string.Empty ;
	protected string						_CurrFaceTexName	= string.Empty ;
	protected AnimationState				_CurrentAnimState	= null;
	/// <summary>
	/// Base factor for SetScale and GetScale; SetScale(2) with this at 1.5 gives a localScale of 3
	/// on every axis.
	/// </summary>
	protected float							_OriginScale		= 1.0f ;
	/// <summary>
	/// Per-character multiplier on top of the game speed when AnimPlay starts a clip, and the
	/// divisor of the clip length for its end event.
	/// </summary>
	protected float							_AnimSpeed			= 1.0f ;
	protected Character.OnDoneAnimComplete	_OnDoneAnimComplete = null ;
	/// <summary>
	/// Holds the single event that marks the end of a non-looping clip; AnimPlay clears and
	/// rebuilds it for every clip.
	/// </summary>
	protected Transformer_Scalar			_Timer_Anim			= new Transformer_Scalar(0) ;
	/// <summary>
	/// Equipped items; AddLinkItem stores a Dual_Hand item as two entries, one per hand.
	/// </summary>
	protected List<LinkItem>	          	_LinkItemList       = new List<LinkItem>() ;
	protected BallObject					_CurrentImpactBall	= null ;
	/// <summary>
	/// When false, Update leaves link items where they are instead of snapping them to the model's
	/// prop children.
	/// </summary>
	protected bool							_IsAttach			= true;
	/// <summary>
	/// Starts false; SetCharacterGameObject sets it true, and SetVisible only acts when the
	/// requested value differs.
	/// </summary>
	protected bool							_IsVisible			= false ;
	
	protected GameObject					_GameObject_Shadow	= null ;
	
	// for DAMAGE
	protected	Material					_Material_Body_Normal		=	null ;
	/// <summary>
	/// Built once in the constructor and given the body texture in SetCharacterGameObject;
	/// SetDamage puts it on the body.
	/// </summary>
	protected  	Material					_Material_Body_Damage 		=	null ;
	/// <summary>
	/// Drives the flash colour: Update writes its current value s into the damage material as (1,
	/// s, s), so 0 gives pure red and 1 gives white.
	/// </summary>
	protected	Transformer_Scalar			_Scalar_Damage				=	new Transformer_Scalar(0);
	/// <summary>
	/// True while the flash runs; Update only advances the damage scalar while this is set.
	/// </summary>
	protected	bool						_IsDamage					=	false ;
	
	// 
	public	int MaxHP {	get ; protected set ;	}
	public	int CurrHP {	get ; protected set ;	}
	public  uint _ResourceID = 0;
	protected uint						_LinkItemID			= 0;
	public bool IsLoaded {	get ; protected set ;	}
	
	/// <summary>
	/// Creates the damage material up front from a shader looked up by name, so each character owns
	/// one before any model arrives; OnDestroy destroys it.
	/// </summary>
	public Character()
	{
		_Material_Body_Damage				=	new Material(Shader.Find("Transparent/Cutout/Soft Edge Unlit")) ;
	}
	
	protected virtual void Inner_Update(){}
	
	public void SetResourceID(uint ResourceID)
	{
		_ResourceID = ResourceID;
	}
	
	public virtual void ApplyCharacterStatus()
	{
	}
	
	/// <summary>
	/// Returns this at once, before loading finishes, so callers can collect the character and wait
	/// on IsLoaded through CheckLoadCompleteProcess.
	/// </summary>
	public virtual Character CreateCharacterProcess()
	{
		AssetBundleBlock assetBundleBlock ;
		// 모델 로드
		ExcelData_ResourceData excelData_ResourceData = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>() ;
		ExcelData_ResourceDataInfo excelData_ResourceDataInfo = excelData_ResourceData.FindResourceDataInfo(_ResourceID);
		// The block is keyed by the resource file name plus "_Model". Files are queued only when
		// Begin returns false, but the completion callback is added in both cases.
		if(AppInstance.Instance._AssetBundleLoadManager.Begin(out assetBundleBlock, excelData_ResourceDataInfo._FileName + "_Model") == false)
		{
			// AnimEvent Load
			ExcelData_ResourceDataInfo excelData_ResourceDataInfo_Animation = excelData_ResourceData.FindResourceDataInfo_ForAnimEvent(excelData_ResourceDataInfo._FileName);
			if(excelData_ResourceDataInfo_Animation != null)
			{
				// Event data is queued under the model file name with a ".prefab" suffix and type
				// "bytes"; OnProcessedCreateCharacter later finds it under that same name as a
				// TextAsset.
				assetBundleBlock.LoadAssetBundleFile(excelData_ResourceDataInfo_Animation._FilePath, excelData_ResourceDataInfo._FileName + ".prefab", "bytes", excelData_ResourceDataInfo_Animation._Version );
			}
			assetBundleBlock.LoadAssetBundleFile(excelData_ResourceDataInfo._FilePath, excelData_ResourceDataInfo._FileName, "prefab", excelData_ResourceDataInfo._Version ) ;
		}
		assetBundleBlock.AddCallback(OnProcessedCreateCharacter) ;
		AppInstance.Instance._AssetBundleLoadManager.End() ;
		
		return this ;
	}
	
	/// <summary>
	/// Runs when the block has loaded. It detaches itself, builds the model from _ModelFileName,
	/// registers the animation-event text with the event manager keyed by the file name, and
	/// installs the object.
	/// </summary>
	protected virtual void OnProcessedCreateCharacter(AssetBundleBlock assetBundleBlock)
	{
		assetBundleBlock.ReleaseCallback(OnProcessedCreateCharacter) ;
		
		// 너의 경로에 / 너의 이름으로 뜬 너의 프리팹
		GameObject go = Helper.Construct_CharacterGameObject(assetBundleBlock, _ModelFileName);
		
		ExcelData_ResourceData excelData_ResourceData_Animation = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>() ;
		ExcelData_ResourceDataInfo excelData_ResourceDataInfo_Animation = excelData_ResourceData_Animation.FindResourceDataInfo(_ResourceID);
		if(excelData_ResourceDataInfo_Animation != null)
		{
			TextAsset textAsset = (assetBundleBlock.FindAsset("AnimEvent", excelData_ResourceDataInfo_Animation._FileName + ".prefab") as TextAsset) ;
			AppInstance.Instance._EventInfoManager.LoadFile(excelData_ResourceDataInfo_Animation._FileName, textAsset) ;
		}
		
		
		SetCharacterGameObject(go, true, excelData_ResourceDataInfo_Animation._FileName);
		
		// Set last, so CheckLoadComplete sees the character as ready only once the GameObject,
		// shadow and idle clip are in place.
		IsLoaded = true;
	}
	
	/// <summary>
	/// The action pattern and Inner_Update run before link items and the shadow are placed, so any
	/// move made there is already reflected in their positions this frame.
	/// </summary>
	public void Update()
	{
		if(_CurrentAnimState != null)
		{
			// The animation timer runs on scaled game time, which with the event time set in
			// AnimPlay matches the clip speed; a clip of length 2 at speed 2 completes after one
			// real second.
			_Timer_Anim.Update(Time.deltaTime * Helper.GetCharacterGameProcessSpeed(this)) ;
		}
		
		if(_Action_Pattern != null)
		{
			_Action_Pattern.Update() ;
		}
		Inner_Update() ;
		
		if(_IsAttach)
		{
			Update_LinkItems() ;
		}
		
		if(_GameObject_Shadow != null)
		{
			Vector3 shadowPos = GetPosition() ;
			// The shadow takes the character's x and z but sits 3 units above the terrain there
			// rather than at the character's own height, so it stays on the ground while the
			// character is raised, as with SetPosition_Flaying.
			shadowPos.y = Helper.GetLandScapeHeight(GetPosition().x, GetPosition().z) + 3.0f;
			_GameObject_Shadow.transform.position = shadowPos ;
		}
		
		if(_IsDamage == true)
		{
			_Scalar_Damage.Update(Time.deltaTime) ;
			
			float curColor = _Scalar_Damage.GetCurScalar() ;
			
			_Material_Body_Damage.SetColor("_Color", new Color(1.0f ,curColor ,curColor)) ;
		}
	}
	
	/// <summary>
	/// Starts the flash by putting the damage material on the body's shared material. Old events
	/// and callback are cleared first, so a repeated hit restarts the flash rather than stacking.
	/// Events are then queued at times 0 and 0.2; Update advances this scalar with plain
	/// Time.deltaTime, so the flash lasts 0.2 seconds whatever the game speed.
	/// </summary>
	public void	SetDamage()
	{
		SkinnedMeshRenderer SkinMeshRnd = _CharacterGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		SkinMeshRnd.sharedMaterial  = _Material_Body_Damage;
		
		_Scalar_Damage.OnStop() ;
		_Scalar_Damage.OnResetCallback() ;
		_Scalar_Damage.OnResetEvent() ;
		TransformerEvent_Scalar eventValue = null ;
		eventValue = new TransformerEvent_Scalar(0.0f, 0.0f) ;
		_Scalar_Damage.AddEvent(eventValue) ;
		eventValue = new TransformerEvent_Scalar(0.2f, 0.0f) ;
		_Scalar_Damage.AddEvent(eventValue) ;
		
		// OnDone_Damage, given here as the scalar's callback, restores the body material.
		_Scalar_Damage.SetCallback(null, OnDone_Damage) ;
		_Scalar_Damage.OnPlay() ;
		
		_IsDamage = true ;
	}
	
	/// <summary>
	/// Puts back the material instance saved in SetCharacterGameObject and stops Update from
	/// changing the damage colour.
	/// </summary>
	public virtual void OnDone_Damage(TransformerEvent eventValue)
	{
		SkinnedMeshRenderer SkinMeshRnd = _CharacterGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		SkinMeshRnd.sharedMaterial	= _Material_Body_Normal;
		_IsDamage = false ;
	}
	
	/// <summary>
	/// Shows or hides the model, its shadow and every link item together; a repeated call with the
	/// same value does nothing.
	/// </summary>
	public virtual void SetVisible(bool IsVisible)
	{
		if(_IsVisible != IsVisible)
		{
			_IsVisible = IsVisible ;
			if(_CharacterGameObject != null)
			{
				_CharacterGameObject.SetActive(IsVisible) ;
			}
			if(_GameObject_Shadow != null)
			{
				_GameObject_Shadow.SetActive(IsVisible) ;
			}
			
			foreach(LinkItem linkitem in _LinkItemList)
			{
				linkitem.SetVisible(IsVisible) ;
			}
		}
	}
	
	/// <summary>
	/// Reports false whenever no model is held, whatever _IsVisible says.
	/// </summary>
	public virtual bool IsVisible()
	{
		if(_CharacterGameObject != null)
		{
			return _IsVisible ;
		}
		else
		{
			return false ;
		}
	}
	
	/// <summary>
	/// Destroys the model, the link items, the shadow and both materials. The normal material is
	/// destroyed separately because it is the per-renderer instance that reading .material created.
	/// </summary>
	public virtual void OnDestroy()
	{
		if(_CharacterGameObject != null)
		{
			UnityEngine.Object.DestroyImmediate(_CharacterGameObject, true) ;
			_CharacterGameObject = null ;
		}
		
		foreach(LinkItem linkItem in _LinkItemList)
		{
			linkItem.OnDestroy() ;
		}
		
		if(_GameObject_Shadow != null)
		{
			UnityEngine.Object.DestroyImmediate(_GameObject_Shadow, true) ;
			_GameObject_Shadow = null ;
		}
		
		// Emptied after each item is destroyed, so a later SetVisible or Update_LinkItems no
		// longer reaches them.
		_LinkItemList.Clear() ;
		
		UnityEngine.Object.Destroy(_Material_Body_Damage) ;
		if(_Material_Body_Normal != null)
		{
			UnityEngine.Object.Destroy(_Material_Body_Normal) ;
		}
	}
	
	public virtual void SetModelFileName(string modelFileName)
	{
		_ModelFileName = modelFileName ;
	}
	
	public virtual string GetModelFileName()
	{
		return _ModelFileName ;
	}
	
	/// <summary>
	/// Moves each item to a named child of the model every frame: Back, Left_Hand and Right_Hand
	/// map to three prop children. Any other type, or a child that cannot be found, puts the item
	/// at the world origin with no rotation.
	/// </summary>
	public void Update_LinkItems()
	{
		foreach(LinkItem linkItem in _LinkItemList)
		{
			eLinkItemEquipType eEquipType = linkItem.GetEquipType() ;
			
			GameObject linkItemTarget = null ;
			switch(eEquipType)
			{
			case eLinkItemEquipType.Back :
			{
				linkItemTarget = FindChildGameObject("Bip001 Prop3");
			}
				break ;
			case eLinkItemEquipType.Left_Hand :
			{
				linkItemTarget = FindChildGameObject("Bip001 Prop2");
			}
				break ;
			case eLinkItemEquipType.Right_Hand :
			{
				linkItemTarget = FindChildGameObject("Bip001 Prop1");
			}
				break ;
			}
			
			Vector3 linkItemPos = Vector3.zero ;
			Quaternion linkItemRot = new Quaternion(0, 0, 0, 1) ;
			if(linkItemTarget != null)
			{
				linkItemPos = linkItemTarget.transform.position ;
				linkItemRot = linkItemTarget.transform.rotation ;
			}
			
			linkItem.SetPosition(linkItemPos);
			linkItem.SetRotation(linkItemRot);
		}
	}
	
	protected virtual void OnCharacterGameObjectComplete()
	{
	}
	
	/// <summary>
	/// Replaces any previous model and prepares the new one. Its animation keeps running when off
	/// screen, an AnimEventHandler links its events to this character and action pattern, and the
	/// damage material borrows the body texture. A null ob only clears the old model.
	/// </summary>
	public virtual void SetCharacterGameObject(GameObject ob, bool CreateShadow, string ModelFileName)
	{
		_ModelFileName = ModelFileName ;
		
		if(_CharacterGameObject != null)
		{
			UnityEngine.Object.DestroyImmediate(_CharacterGameObject, true) ;
			_CharacterGameObject = null ;
		}
		
		_CharacterGameObject = ob ;
		
		if(_CharacterGameObject != null)
		{
			
			_CharacterGameObject.animation.cullingType = AnimationCullingType.AlwaysAnimate ;
			AnimEventHandler animEventHandler = _CharacterGameObject.AddComponent<AnimEventHandler>() ;
			animEventHandler.SetCharacter(this, _Action_Pattern) ;
			
			SkinnedMeshRenderer skinMeshRnd = _CharacterGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			
			// Reading .material gives this renderer its own material instance, which OnDone_Damage
			// restores and OnDestroy destroys.
			_Material_Body_Normal = skinMeshRnd.material ;
			
			if(_Material_Body_Damage == null)
			{
				Debug.Log("_Material_Body_Damage") ;
			}
			
			if(_Material_Body_Normal == null)
			{
				Debug.Log("_Material_Body_Normal") ;
			}
			
			// The damage shader draws the same body texture, so only the tint changes during a
			// flash.
			_Material_Body_Damage.SetTexture("_MainTex",		_Material_Body_Normal.GetTexture("_MainTex")) ;
			
			// Subclasses hook in here, after the materials are ready but before the shadow is made
			// and the idle clip starts.
			OnCharacterGameObjectComplete() ;
			
			_IsVisible = true ;
			if(CreateShadow)
			{
				if(_GameObject_Shadow != null)
				{
					UnityEngine.Object.DestroyImmediate(_GameObject_Shadow, true) ;
				}
				// Any earlier shadow is destroyed first, so each character has one. Character
				// types other than player and enemy keep the plane's own scale.
				_GameObject_Shadow = Helper.CreatePlane("Object/Materials/", "Shadow") ;
				switch(_eCharacterType)
				{
				case eCharacterType.eCharacter_Player :
				{
					_GameObject_Shadow.transform.localScale = new Vector3(55.0f, 55.0f, 55.0f) ;
				}
					break ;
				case eCharacterType.eCharacter_Enemy :
				{
					_GameObject_Shadow.transform.localScale = new Vector3(55.0f, 55.0f, 55.0f) ;
				}
					break ;
				}
				// Model and shadow are parked far from the play area until a caller such as
				// CharacterManager positions the character.
				_GameObject_Shadow.transform.position = new Vector3(100000.0f, 100000.0f, 100000.0f) ;
				_CharacterGameObject.transform.position = new Vector3(100000.0f, 100000.0f, 100000.0f) ;
			}
			
			// Every new model starts by looping the clip named Idle01; if the model has no such
			// clip, AnimPlay does nothing.
			AnimPlay("Idle01", true) ;
		}
	}
	
	public virtual void SetCurrentImpactBallObject(BallObject ball)
	{
		_CurrentImpactBall = ball ;
	}
	
	public virtual BallObject GetCurrentImpactBallObject()
	{
		return _CurrentImpactBall ;
	}
	
	public virtual GameObject GetCharacterGameObject()
	{
		return _CharacterGameObject ;
	}
	
	/// <summary>
	/// Dual_Hand becomes two items: the given object goes to the left hand and a fresh Instantiate
	/// copy goes to the right. Each hand then has its own object, and OnDestroy reaches both.
	/// </summary>
	public virtual void AddLinkItem(GameObject go, eLinkItemEquipType eEquipType)
	{
		LinkItem linkItem = null ;
		switch(eEquipType)
		{
		case eLinkItemEquipType.Dual_Hand :
		{
			linkItem = new LinkItem(go, eLinkItemEquipType.Left_Hand) ;
			_LinkItemList.Add(linkItem) ;
			
			GameObject cloneObject = UnityEngine.Object.Instantiate(go) as GameObject ;
			linkItem = new LinkItem(cloneObject, eLinkItemEquipType.Right_Hand) ;
			_LinkItemList.Add(linkItem) ;
		}
			break ;
		default :
		{
			linkItem = new LinkItem(go, eEquipType) ;
			_LinkItemList.Add(linkItem) ;
		}
			break ;
		}
		
	}
	
	public virtual int	GetNumLinkItem()
	{
		return _LinkItemList.Count ;
	}
	
	/// <summary>
	/// Returns null for any index outside 0 to Count - 1, for example index 2 with two items.
	/// </summary>
	public virtual LinkItem GetLinkItem_byIndex(int Index)
	{
		if(Index < 0 || Index > _LinkItemList.Count - 1)
		{
			return null ;
		}
		
		return _LinkItemList[Index] ;
	}

	public Action_Pattern GetAction_Pattern()
	{
		return _Action_Pattern ;
	}
	
	public eCharacterType GetCharacterType()
	{
		return _eCharacterType ;
	}
	
	/// <summary>
	/// Keeps x and z and replaces y with the terrain height there, so a passed (5, 40, 7) lands at
	/// (5, h, 7).
	/// </summary>
	public virtual void SetPosition(Vector3 vPos)
	{
		if(_CharacterGameObject != null)
		{
			float landScapeHeight = Helper.GetLandScapeHeight(vPos.x, vPos.z) ;
			vPos.y = landScapeHeight ;
			_CharacterGameObject.transform.position = vPos ;
		}
	}
	
	/// <summary>
	/// Same as SetPosition, but the character is placed PlusHeight above the terrain.
	/// </summary>
	public virtual void SetPosition_Flaying(Vector3 vPos, float PlusHeight)
	{
		if(_CharacterGameObject != null)
		{
			float landScapeHeight = Helper.GetLandScapeHeight(vPos.x, vPos.z) ;
			vPos.y = landScapeHeight + PlusHeight ;
			_CharacterGameObject.transform.position = vPos ;
		}
	}
	
	public virtual void SetPosition_IgnoreHeight(Vector3 vPos)
	{
		if(_CharacterGameObject != null)
		{
			_CharacterGameObject.transform.position = vPos ;
		}
	}
	
	/// <summary>
	/// Returns (-1, -1, -1) while no model is held; GetBoneInfo falls back to this value too.
	/// </summary>
	public virtual Vector3 GetPosition()
	{
		if(_CharacterGameObject != null)
		{
			return _CharacterGameObject.transform.position ;
		}
		else
		{
			return new Vector3(-1, -1, -1) ;
		}
	}
	
	public virtual void SetEulerAngle(Vector3 vRot)
	{
		if(_CharacterGameObject != null)
		{
			_CharacterGameObject.transform.eulerAngles = vRot ;
		}
	}
	
	public virtual void SetRotation(Quaternion QuatRot)
	{
		if(_CharacterGameObject != null)
		{
			_CharacterGameObject.transform.rotation = QuatRot  ;
		}
	}
	
	public virtual Vector3 GetEulerAngle()
	{
		if(_CharacterGameObject != null)
		{
			return _CharacterGameObject.transform.eulerAngles ;
		}
		else
		{
			return new Vector3(0, 0, 0) ;
		}
	}
	
	public virtual Quaternion GetRotation()
	{
		if(_CharacterGameObject != null)
		{
			return _CharacterGameObject.transform.rotation ;
		}
		else
		{
			return new Quaternion(0.0f, 0.0f, 0.0f, 1.0f) ;
		}
	}
	
	public virtual float GetOriginScale()
	{
		return _OriginScale ;
	}
	
	public virtual void	SetScale(float scale)
	{
		if(_CharacterGameObject != null)
		{
			_CharacterGameObject.transform.localScale = new Vector3(_OriginScale * scale, _OriginScale * scale, _OriginScale * scale) ;
		}
	}
	
	/// <summary>
	/// Reverses SetScale using the x axis only; returns 0 while no model is held.
	/// </summary>
	public virtual float GetScale()
	{
		if(_CharacterGameObject != null)
		{
			return _CharacterGameObject.transform.localScale.x / _OriginScale;
		}
		else
		{
			return 0.0f ;
		}
	}
	
	public virtual void SetRadius(float Radius)
	{
		_Radius = Radius ;
	}
	
	public virtual float GetRadius()
	{
		return _Radius ;
	}
	
	public virtual void SetHeight(float Height)
	{
		_Height = Height ;
	}
	
	public virtual float GetHeight()
	{
		return _Height ;
	}
	
	public virtual void	SetLinkItemAttach(bool	IsAttach)
	{
		_IsAttach = IsAttach ;
	}

	public virtual bool	GetLinkItemAttach()
	{
		return _IsAttach ;
	}
	
	public virtual void	SetAnimSpeed(float AnimSpeed)
	{
		_AnimSpeed = AnimSpeed ;
	}
	
	public virtual float GetAnimSpeed()
	{
		return _AnimSpeed ;
	}
	
	public virtual void	SetBaseIdleAnimName(string strAnimName)
	{
		_BaseIdleAnimName = strAnimName;
	}
	
	/// <summary>
	/// Looks the clip up among the model's animation states and does nothing if the name is absent.
	/// Looping clips use Loop. Others use ClampForever, so they hold their last frame until the
	/// next AnimPlay, and only they arm _Timer_Anim to call OnDone_Anim.
	/// </summary>
	public virtual void	AnimPlay(string AnimName, bool loop)
	{
		if(_CharacterGameObject != null)
		{
			foreach(AnimationState animationState in _CharacterGameObject.animation)
			{
				if(animationState.name == AnimName)
				{
					{
						if(loop == true)
						{
							_CharacterGameObject.animation[AnimName].wrapMode = WrapMode.Loop ;
						}
						else
						{
							_CharacterGameObject.animation[AnimName].wrapMode = WrapMode.ClampForever ;
						}
					}
					if(_CurrAnimName == AnimName)
					{
						// Replaying the current clip stops it first, so it restarts from its
						// beginning instead of continuing.
						_CharacterGameObject.animation.Stop(AnimName);
					}
					
					_CurrentAnimState = _CharacterGameObject.animation[AnimName] ;
					_CurrentAnimState.layer = 1 ;
					// Game speed times the character's own speed; for example, 1.5 times 2 plays
					// the clip at 3.
					_CurrentAnimState.speed = Helper.GetCharacterGameProcessSpeed(this) * _AnimSpeed ;
					
					{
						Animation animation = _CharacterGameObject.GetComponent<Animation>() ;
						// A fade time of 0 switches to the clip at once, and full weight on layer
						// 1 lets it override lower layers.
						animation.CrossFade(AnimName, 0) ;
						_CurrentAnimState.weight = 1 ;
					}
					_CurrAnimName = AnimName ;
					
					// Old events and callback are cleared so that a clip replaced mid-play never
					// calls OnDone_Anim for the earlier clip.
					_Timer_Anim.OnResetEvent() ;
					_Timer_Anim.OnResetCallback() ;
					_Timer_Anim.OnStop() ;
					if(loop == false)
					{
						TransformerEvent_Scalar eventValue = null ;
						// The event fires at the clip length over the anim speed in timer time,
						// which Update advances with the same game speed.
						eventValue = new TransformerEvent_Scalar(_CurrentAnimState.length / _AnimSpeed,		0.0f) ;
						// For example, a 1.2-second clip at _AnimSpeed 2 gets its event at 0.6
						// timer units.
						_Timer_Anim.AddEvent(eventValue) ;
						
						_Timer_Anim.SetCallback(null, OnDone_Anim) ;
						_Timer_Anim.OnPlay() ;
					}
					
					return ;
				}
			}
		}
		
	}
	
	public virtual void	AnimPlay()
	{
		if(_CharacterGameObject != null)
		{
			_CharacterGameObject.animation.Play() ;
		}
	}
	
	public virtual void	AnimStop()
	{
		if(_CharacterGameObject != null)
		{
			_CharacterGameObject.animation.Stop() ;
		}
	}
	
	public virtual string GetCurrAnimName()
	{
		return _CurrAnimName ;
	}
	
	/// <summary>
	/// Sets the playing state's speed to exactly Speed, without _AnimSpeed; the end event that
	/// AnimPlay already queued keeps its time.
	/// </summary>
	public virtual void	SetCurrentAnimSpeed(float Speed)
	{
		if(_CharacterGameObject != null && _CurrentAnimState != null && _CurrAnimName != string.Empty)
		{
			_CurrentAnimState.speed = Speed ;
		}
	}
	
	/// <summary>
	/// Returns the length of any named clip, but only once some clip has been started; otherwise,
	/// or for an unknown name, it returns 0.
	/// </summary>
	public virtual float GetAnimTime(string AnimName)
	{
		if(_CharacterGameObject != null && _CurrentAnimState != null && _CurrAnimName != string.Empty)
		{
			foreach(AnimationState animationState in _CharacterGameObject.animation)
			{
				if(animationState.name == AnimName)
				{
					return _CharacterGameObject.animation[AnimName].length ;
				}
			}
		}
		
		return 0.0f ;
	}
	
	public void SetCallback_AnimComplete(Character.OnDoneAnimComplete onDoneAnimComplete)
	{
		_OnDoneAnimComplete = onDoneAnimComplete ;
	}
	
	public void ResetCallback_AnimComplete()
	{
		_OnDoneAnimComplete = null ;
	}
	
	/// <summary>
	/// The finished clip's name is saved before the idle clip overwrites _CurrAnimName, so the
	/// callback receives the clip that ended rather than the idle.
	/// </summary>
	public void OnDone_Anim(TransformerEvent eventValue)
	{
		string AnimName = _CurrAnimName  ;
		
		if(_BaseIdleAnimName != string.Empty)
		{
			AnimPlay(_BaseIdleAnimName, true) ;
		}
		
		if(_OnDoneAnimComplete != null)
		{
			_OnDoneAnimComplete(this, AnimName) ;
		}
	}
	
	public virtual void	SetMaxHP(int maxHP)
	{
		MaxHP = maxHP ;
	}
	
	/// <summary>
	/// Ignores the damage-motion flag and game-over type and always returns false.
	/// </summary>
	public virtual bool	SetCurrHP(int HP, bool IsDamageMotion, eGameOverType eType)
	{
		SetCurrHP(HP) ;
		return false ;
	}
	
	/// <summary>
	/// Any drop in HP starts the damage flash; 100 to 80 flashes, while 80 to 80 or a rise to 100
	/// does not.
	/// </summary>
	public virtual void	SetCurrHP(int HP)
	{
		if(CurrHP > HP)
		{
			SetDamage() ;
		}
		CurrHP = HP ;
	}
	
	/// <summary>
	/// Searches the bone lists of all skinned mesh renderers, inactive ones included, and returns
	/// the first bone with exactly that name; returns null if none matches or no model is held.
	/// </summary>
	public virtual Transform GetBoneTransform(string bonename)
	{
		if(_CharacterGameObject != null)
		{
			SkinnedMeshRenderer[] skinnedMeshRendererList = _CharacterGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true) ;
			foreach(SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRendererList)
			{
				
				foreach(Transform transform in skinnedMeshRenderer.bones)
				{
					if(bonename == transform.name)
					{
						return transform ;
					}
				}
			}
		}
		
		return null ;
	}
	
	// A name that is no bone of the model (such as "Root") gives the character's own position and rotation.
	public virtual void GetBoneInfo(string bonename, out Vector3 pos, out Quaternion rot)
	{
		Transform bone = GetBoneTransform(bonename) ;
		pos = (bone != null) ? bone.position : GetPosition() ;
		rot = (bone != null) ? bone.rotation : GetRotation() ;
	}
	
	/// <summary>
	/// Runs the same search as GetBoneTransform but only reports whether a match exists.
	/// </summary>
	public virtual bool IsBone(string bonename)
	{
		if(_CharacterGameObject != null)
		{
			SkinnedMeshRenderer[] skinnedMeshRendererList = _CharacterGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true) ;
			foreach(SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRendererList)
			{
				
				foreach(Transform transform in skinnedMeshRenderer.bones)
				{
					if(bonename == transform.name)
					{
						return true ;
					}
				}
			}
		}
		
		return false ;
	}
	
	public GameObject FindChildGameObject(string Name)
	{
		return Helper.FindChildGameObject(_CharacterGameObject, Name) ;
	}
	
	public virtual void OnDone_AnimPattern(eActionPatternType eType){}
	
	public delegate void OnProcessedCharacterLoad(List<Character> list) ;
	/// <summary>
	/// Runs CheckLoadComplete on the app instance's coroutine runner.
	/// </summary>
	public static void CheckLoadCompleteProcess(List<Character> checkList, OnProcessedCharacterLoad action)
	{
		//coroutine 사용
		AppInstance.Instance.StartCoroutine(CheckLoadComplete(checkList, action));
	}
	
	/// <summary>
	/// Polls once per frame until every character in the list has IsLoaded set, then passes the
	/// list to action. With an empty list, or one that is already loaded, action runs before
	/// StartCoroutine returns, because the first pass runs before any yield.
	/// </summary>
	public static		IEnumerator CheckLoadComplete(List<Character> checkList, OnProcessedCharacterLoad action)
	{
		while(true)
		{
			bool bComplete = true ;
			foreach(Character item in checkList)
			{
				if(item.IsLoaded == false)
				{
					bComplete = false ;
					break ;
				}
			}
			
			if(bComplete == true)
			{
				break ;
			}
			yield return null ;
		}
		
		if(action != null)
			action(checkList) ;
		
		checkList = null ;
	}
	
	public GameObject GetShadowObj()
	{
		if(null != _GameObject_Shadow)
		{
			return _GameObject_Shadow;			
		}
		else
		{
			return null;	
		}
	}
}
