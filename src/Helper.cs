/*
 * Static helpers shared across the game: parsing strings into numbers, booleans, enums, lists and
 * vectors; loading models through the AppInstance resource managers, instantiating them and
 * turning off their shadows; building textured unit planes; searching a hierarchy depth-first and
 * setting layers; spreadsheet-driven effect formulas; downward raycasts for ground height;
 * per-character-type speed factors; and an XTEA routine for passcodes. The class keeps no instance
 * state. The only shared state it touches is the static speed fields in GameInfo and the caches
 * inside the resource managers, which CreatePlane and Construct_CharacterGameObject fill on first
 * use and reuse afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

public class Helper
{
	public static int XTEA_ITERATION_COUNT = 32;

	/// <summary>
	/// Empty text returns 0, and Convert also turns a null string into 0. Any other text is parsed
	/// with the current culture and throws FormatException on bad text or OverflowException when
	/// out of range, e.g. "40000" for Int16.
	/// </summary>
	public static	Int16 ConvertStringToShort( string strData )
	{
		if( strData == string.Empty )
			return 0;
		
		return System.Convert.ToInt16( strData );
	}

	public static int ConvertStringToInt( string strData )
	{
		if( strData == string.Empty )
			return 0;

		return System.Convert.ToInt32( strData );
	}
	
	public static float ConvertStringToFloat( string strData )
	{
		if( strData == string.Empty )
			return 0.0f;

		// Parsing uses the invariant culture, so "1.5" reads as 1.5 whatever the device locale.
		return System.Convert.ToSingle(strData, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static bool ConvertStringToBool( string strData )
	{
		if( strData == string.Empty )
			return false;
		
		// Convert.ToBoolean accepts "True" or "False" in any letter case with surrounding white
		// space, and throws FormatException on text such as "Yes" or "1".
		return System.Convert.ToBoolean( strData );
	}
	
	// Yes, No -> True, False
	public static bool ConvertStringToBool_YesNo( string strData )
	{
		// The match is exact and case-sensitive, so "yes", "YES" and any other text give false.
		if( strData == "Yes" )
			return true;

		return false;
	}
	
	// True, False -> True, False
	public static bool ConvertStringToBool_TrueFalse( string strData )
	{
		// Case-sensitive as well: "true" gives false here, while ConvertStringToBool would return
		// true.
		if( strData == "True" )
			return true;
		
		return false;
	}
	
	public static string ConvertIntToString( int data )
	{
		return System.Convert.ToString( data );
	}
	
	public static string ConvertFloatToString( float data )
	{
		// Formatting follows the current culture, so the decimal separator depends on the device
		// locale.
		return System.Convert.ToString( data );
	}
	
	public static uint ConvertStringToUint( string strData )
	{
		// "0" returns early. Negative text such as "-1" throws OverflowException from ToUInt32.
		if( strData == string.Empty || strData == "0" )
			return 0;
		
		return System.Convert.ToUInt32( strData );
	}

	/// <summary>
	/// uData를 int형으로 강제 변환해서 리턴한다.
	/// </summary>
	/// <param name="uData"></param>
	/// <returns></returns>
	public static int ConvertToInt( object uData )
	{
		// A float or double argument is rounded to the nearest integer with ties to even, so 2.5
		// gives 2 and 3.5 gives 4. A null argument gives 0.
		return System.Convert.ToInt32( uData );
	}

	public static ulong ConverToUlong( string strData )
	{
		// Unlike the ConvertStringTo helpers, empty text gets no special case here and throws
		// FormatException.
		return System.Convert.ToUInt64( strData );
	}
	
	public static long ConverTolong( string strData )
	{
		return System.Convert.ToInt64( strData );
	}

	/// <summary>
	/// 바이트 배열을 문자열로 변환한다. 바이트 배열에서 널 문자가 나타날 경우, 변환을 중지한다.
	/// </summary>
	/// <param name="buffer"></param>
	/// <returns></returns>
	public static string ConvertByteToString( byte[] buffer )
	{
		// The bytes are decoded as a whole with Encoding.Default first, and only the decoded
		// characters are then scanned for the terminator.
		string s = Encoding.Default.GetString( buffer );
		
		char nEndChar = '\0';
		char[] res = new char[ s.Length ];
		res = s.ToCharArray();
		string tempString = string.Empty;
		int i = 0;
		
		foreach( char c in res )
		{
			// Copying stops at the first '\0', so the bytes 41 42 00 43 give "AB".
			if( c == nEndChar )
				break;
			
			string buf = res[i].ToString();
			tempString += buf;
			i ++;
		}

		return tempString;
	}

	public static string ConvertCharsToString( char[] buffer )
	{
		string strData = string.Empty;

		// Every character is copied, including any '\0', unlike in ConvertByteToString.
		foreach( char c in buffer )
			strData += c;

		return strData;
	}

	
	public static T ConvertStringToEnum<T>(string data) where T : struct, IConvertible, IFormattable 
	{
		if (string.IsNullOrEmpty(data))
		{
			// Return the first element of the enumeration.
			return default( T );
		}

		// test for the Enum type parameter
		if( !typeof( T ).IsEnum )
		{
			return default( T );
		}
		
		// Parse the type.
		try
		{
			// Enum.Parse is case-sensitive here. It also accepts numeric text, so "3" yields the
			// value 3 even if no member has it. An unknown name throws and falls through to the
			// catch.
			T result = (T)Enum.Parse(typeof(T), data);
			return result;
		}
		
		catch( System.Exception e )
		{
			// The failure is logged, not rethrown, so callers always get a value back.
			Debug.LogException( e );
			// Return the default element of the enumeration.
			return default( T );
		}
	}

	/// <summary>
	/// Data에 기술되어 있느 모든 문자열을 '문자열'에서 지정한 Enum으로 변경 후 파싱한 뒤 
	/// 새로운 Enum(T) 형 List를 리턴함.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="Data"> '/'로 구분된 문자열 </param>
	/// <returns></returns>
	public static List<T> ConvertStringToEnumList<T>( string Data ) where T : struct, IConvertible, IFormattable
	{
		return ConvertStringToEnumList<T>( Data, new List<T> () );
	}

	public static List<T> ConvertStringToEnumList<T>(string Data, List<T> list) where T : struct, IConvertible, IFormattable 
	{
		// Each '/'-separated piece becomes one element, empty pieces included: "A//B" gives [A,
		// default, B]. Results are appended after whatever the list already holds, and the same
		// list is returned. A null Data throws when Split is called.
		string[] data = Data.Split('/');
		
		foreach(string buffer in data)
		{
			T seElement = ConvertStringToEnum<T>(buffer);
			
			list.Add(seElement);
		}
		
		return list;
	}
	
	public static List<uint> ConvertStringToUnitList(string Data) 
	{
		return ConvertStringToUnitList(Data, new List<uint>());
	}
	
	public static List<uint> ConvertStringToUnitList(string Data, List<uint> list) 
	{
		string[] data = Data.Split('/');
		
		for(int i = 0; i < data.Length; ++i)
		{
			// Empty pieces map to 0 through ConvertStringToUint, so "3//7" gives [3, 0, 7].
			uint eElement = ConvertStringToUint(data[i]);
			
			list.Add(eElement);
		}
		
		return list;
	}

	public static Vector2 ConvertStringToVector2( string data )
	{
		string[] s = data.Split( ',' );

		// Only the first two pieces are used, so "1.5,2,9" gives (1.5, 2). With fewer than two
		// pieces the result is Vector2.zero.
		if( s != null && s.Length >= 2 )
		{
			float x = 0.0f;
			float y = 0.0f;
			
			// A piece that fails to parse leaves its out value at 0, so "a,2" gives (0, 2).
			float.TryParse( s[ 0 ], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x );
			float.TryParse( s[ 1 ], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y );
			
			return new Vector2( x, y );
		}
		
		return Vector2.zero;
	}
	
	/// <summary>
	/// Plane Model을 만듬.
	/// </summary>
	/// <param name="Path"> 모델 경로 </param>
	/// <param name="ModelFileName"> 모델 이름 </param>
	/// <param name="ShaderName"> 쉐이더 세팅 </param>
	/// <returns></returns>
	public static GameObject CreateStaticModel( string Path, string ModelFileName, string ShaderName, out Vector3 vBoundingSize )
	{
		// The loaded object stays in the resource manager. Only the instantiated copy is changed
		// and returned.
		GameObject ob = AppInstance.Instance._ModelResourceManager.LoadModel( Path + "/", ModelFileName );
		
		vBoundingSize = Vector3.zero;
		
		if( ob != null )
		{
			GameObject go = (GameObject) GameObject.Instantiate( ob );
			BoxCollider bo = go.GetComponent<BoxCollider>();

			// When AddComponent creates the collider, Unity fits it to the mesh bounds, so
			// vBoundingSize is the model's local-space box size. An existing collider's size is
			// reported as authored.
			if( bo == null )
				bo = go.AddComponent<BoxCollider>();
			
			vBoundingSize = bo.size;
			
			#region 텍스쳐 없음, 라이팅 없음, 스트림라이트 없음. 렌터링 속도 올림.
			// This reads the MeshRenderer on the root object only; children are not touched.
			// Assigning through .material gives this instance its own material copy, so the shader
			// change does not reach other instances.
			MeshRenderer Meshrenderer = go.GetComponent<MeshRenderer>();

			Meshrenderer.castShadows = false;
			Meshrenderer.receiveShadows = false;
			Meshrenderer.material.shader = Shader.Find( ShaderName );
			#endregion

			return go;
		}
		
		return null;
	}
	
	public static GameObject CreateStaticModel( string Path, string ModelFileName, string ShaderName, out float radius )
	{
		GameObject ob = AppInstance.Instance._ModelResourceManager.LoadModel( Path + "/", ModelFileName );
		
		radius = 0.0f;
		
		if( ob != null )
		{
			GameObject go = (GameObject) GameObject.Instantiate( ob );			
			SphereCollider sc = go.GetComponent<SphereCollider>();

			if( sc == null )
				sc = go.AddComponent<SphereCollider>();

			// The radius is in the collider's local units, with no scaling applied.
			radius = sc.radius;

			MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();

			meshRenderer.castShadows = false;
			meshRenderer.receiveShadows = false;
			meshRenderer.material.shader = Shader.Find( ShaderName );
			
			return go;
		}
		
		return null;
	}

	/// <summary>
	/// 페트나 인간 같은 Skin 모델을 만듬.
	/// </summary>
	/// <param name="Path"> 모델 경로 </param>
	/// <param name="ModelFileName"> 모델 이름 </param>
	/// <param name="ShaderName"> 쉐이더 세팅 </param>
	/// <returns></returns>
	public static GameObject CreateDynamicModel( string Path, string ModelFileName, string ShaderName )
	{
		GameObject ob = AppInstance.Instance._ModelResourceManager.LoadModel( Path + "/", ModelFileName );
		
		if( ob != null )
		{
			GameObject go = (GameObject) GameObject.Instantiate( ob );
			
			if( go != null )
			{
				// Passing true includes inactive children, so every skinned renderer in the
				// hierarchy loses its shadows.
				SkinnedMeshRenderer [] smr_array = go.GetComponentsInChildren<SkinnedMeshRenderer>( true );
				
				foreach( SkinnedMeshRenderer smr in smr_array )
				{
					#region 그림자 없음. 렌터링 속도 올림.
					smr.castShadows = false;
					smr.receiveShadows = false;
					#endregion
				}
			}
			
			return go;
		}
		
		return null;
	}

	/// <summary>
	/// 사람모양 모델을 만든다.
	/// </summary>
	/// <param name="Path"> 경로 </param>
	/// <param name="ModelFileName"> 모델 </param>
	/// <param name="ShaderName"> 쉐이더 </param>
	/// <param name="vMin"> 캐릭터 모델 바운딩 MIN </param>
	/// <param name="vMax"> 캐릭터 모델 바운딩 MAX </param>
	/// <returns></returns>
	public static GameObject CreateDynamicModel( string Path, string ModelFileName, string ShaderName, out Vector3 vMin, out Vector3 vMax )
	{
		GameObject ob = AppInstance.Instance._ModelResourceManager.LoadModel( Path + "/", ModelFileName );
		
		vMin = Vector3.zero;
		vMax = Vector3.zero;
		if( ob != null )
		{
			GameObject go = (GameObject) GameObject.Instantiate( ob );
			
			if( go != null )
			{
				// This takes the first BoxCollider on the active root or its children. Its bounds
				// are world-space at the instantiated pose. With no collider, vMin and vMax stay
				// zero.
				BoxCollider bc = go.GetComponentInChildren<BoxCollider>();

				if (bc != null)
				{
					vMin = bc.bounds.min;
					vMax = bc.bounds.max;
				}

				return go;
			}
		}
		
		return null;
	}

	public static GameObject Construct_CharacterGameObject( AssetBundleBlock assetBundleBlock, string ModelFileName )
	{
		UnityEngine.Object ob = assetBundleBlock.FindAsset( "Character/Prefabs", ModelFileName );

		GameObject go = UnityEngine.Object.Instantiate( ob ) as GameObject;

		// A prefab that already has an Animation component is returned unchanged. Otherwise the
		// animation and the skinned mesh are assembled from separate assets whose names start with
		// ModelFileName.
		if( go.GetComponent<Animation>() == null )
		{
			GameObject go2 = assetBundleBlock.FindAsset( "Character/Prefabs", ModelFileName + GameDefine._Attach_AssetBundle_Animation ) as GameObject;

			if( go2 != null )
			{
				Animation LoadAnimation = go2.GetComponent<Animation>();
				Animation GoAnimation = go.AddComponent< Animation >();
				
				GoAnimation.clip = null;
				GoAnimation.playAutomatically = false;

				// Each clip is registered under its state name, and the first one becomes the
				// default clip. playAutomatically was turned off above, so nothing starts playing
				// on its own.
				foreach( AnimationState state in LoadAnimation ) 
				{
					GoAnimation.AddClip( state.clip, state.name );
					
					if( GoAnimation.clip == null )
						GoAnimation.clip = state.clip;
				}
			}
			
			UnityEngine.Object obSMR = assetBundleBlock.FindAsset( "Character/Prefabs", ModelFileName + GameDefine._Attach_AssetBundle_Smr );
			UnityEngine.Object obBones = assetBundleBlock.FindAsset( "Character/Prefabs", ModelFileName + "_Bones" );

			GameObject smrGO = new GameObject( ModelFileName );
			// The skinned-mesh source is cached in _CharacterSMRResourceManager under the same
			// path and name. Later calls reuse the object stored on the first call instead of the
			// asset found now.
			GameObject SMRgo = AppInstance.Instance._CharacterSMRResourceManager.FindGameObject( "Character/Prefabs", ModelFileName + GameDefine._Attach_AssetBundle_Smr );
			
			if( SMRgo == null )
			{
				SMRgo = obSMR as GameObject;
				AppInstance.Instance._CharacterSMRResourceManager.AddGameObject( "Character/Prefabs", ModelFileName + GameDefine._Attach_AssetBundle_Smr, SMRgo );
			}

			SkinnedMeshRenderer OriginSMR = SMRgo.GetComponent<SkinnedMeshRenderer>();
			SkinnedMeshRenderer FillSMR = smrGO.AddComponent<SkinnedMeshRenderer>();

			// Quality is also set on the cached source component, so that shared object is altered
			// for every later caller.
			OriginSMR.quality = SkinQuality.Bone4;
			FillSMR.quality = SkinQuality.Bone4;

			// The new renderer shares mesh and material with the source instead of copying them.
			FillSMR.sharedMaterial = OriginSMR.sharedMaterial;
			FillSMR.sharedMesh = OriginSMR.sharedMesh;

			List<Transform> bones = new List<Transform> ();
			StringMapper sm = obBones as StringMapper;

			// Bones are collected in the order of the names stored in the StringMapper, and Unity
			// matches that order to the mesh's bind poses. For each name, the first active
			// transform under go with that name is taken, the root included. Names with no match
			// are skipped, which shortens the array.
			foreach( string stemp in sm.content )
			{
				foreach( Transform ttemp in go.GetComponentsInChildren<Transform>() )
				{
					if( ttemp.name == stemp)
					{
						bones.Add( ttemp );
						break;
					}
				}
			}

			FillSMR.bones = bones.ToArray();

			// smrGO has no parent yet, so these values act as world values. Assigning
			// transform.parent afterwards keeps that world pose.
			smrGO.transform.localPosition = SMRgo.transform.localPosition;
			smrGO.transform.localRotation = SMRgo.transform.localRotation;
			smrGO.transform.localScale	  = SMRgo.transform.localScale;

			smrGO.transform.parent = go.transform;
		}

		return go;
	}

	public static void GetGameObjectMinMax( GameObject ob, out Vector3 vMin, out Vector3 vMax )
	{		
		vMin = Vector3.zero;
		vMax = Vector3.zero;
		if( ob != null )
		{
			// Works like the bounds step in CreateDynamicModel, but on an existing object with no
			// instantiation. A null object or no collider leaves both at zero.
			BoxCollider bc = ob.GetComponentInChildren<BoxCollider>();

			if (bc != null)
			{
				vMin = bc.bounds.min;
				vMax = bc.bounds.max;
			}
		}
	}

	#region 3D tiled Map 모델 만듬, 높이가 편평한 Plane을 만듬.
	
	public static GameObject CreatePlane( Rect TexCoord )
	{
		GameObject go = new GameObject( "Plane" );
		
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshCollider>();
		go.AddComponent<MeshRenderer>();
		
		MeshFilter mf = go.GetComponent<MeshFilter>();
		MeshCollider mc = go.GetComponent<MeshCollider>();
		
		Mesh mm = new Mesh ();

		#region 텍스쳐 좌표 처리. 스프라이트에서 찾아본 양식 그대로.
		mm.vertices = new Vector3[]
		{
			// 원점을 중심으로 한 1 x 1 크기의 XZ 평면 사각형.
			new Vector3 (-0.5f, 0f, -0.5f),
			new Vector3 (0.5f, 0f, -0.5f),
			new Vector3 (-0.5f, 0f, 0.5f),
			new Vector3 (0.5f, 0f, 0.5f)
		};
		
		// Vertices at z = -0.5 get yMax and those at z = +0.5 get yMin, so the top of the texture
		// lies along the -Z edge. With Rect(0,0,1,1), the corner (-0.5, 0, -0.5) gets UV (0, 1).
		mm.uv = new Vector2[]
		{
			new Vector2 (TexCoord.xMin,					TexCoord.yMax),
			new Vector2 (TexCoord.xMax,					TexCoord.yMax),
			new Vector2 (TexCoord.xMin,					TexCoord.yMin),
			new Vector2 (TexCoord.xMax,					TexCoord.yMin)
		};
		#endregion
		
		// Two triangles cover the quad, and all four normals point along +Y.
		mm.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		
		mm.normals = new Vector3[] 
		{
			Vector3.up,
			Vector3.up,
			Vector3.up,
			Vector3.up 
		};
		
		mf.mesh = mm;
		
		// The same Mesh instance serves both rendering and collision.
		mc.sharedMesh = mm;
		
		return go;
	}

	public static GameObject CreatePlane()
	{
		// A Rect of (0,0,1,1) maps the whole texture onto the plane once.
		GameObject go = CreatePlane( new Rect( 0.0f, 0.0f, 1.0f, 1.0f ) );

		return go;
	}

	public static GameObject CreatePlane( string TextureFilePath, string TextureFileName, string ShaderFileName )
	{
		GameObject go = CreatePlane( new Rect( 0.0f, 0.0f, 1.0f, 1.0f ) );

		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		
		MaterialResourceManager MR = AppInstance.Instance._MaterialResourceManager;
		// Materials are cached under path plus file name. The first call builds one from
		// ShaderFileName and the loaded texture and registers it. Later calls with the same key
		// share that material and ignore ShaderFileName.
		Material mat = MR.FindMaterial( TextureFilePath + TextureFileName );

		if( mat == null )
		{
			mat = new Material ( Shader.Find( ShaderFileName ) );
			mat.mainTexture = AppInstance.Instance._TextureResourceManager.LoadTexture( TextureFilePath, TextureFileName );
			MR.AddMaterial( TextureFilePath + TextureFileName, mat );
		}
		
		mr.material = mat;
		
		return go;
	}

	public static GameObject CreatePlane( string MaterialFilePath, string MaterialFileName )
	{
		GameObject go = CreatePlane( new Rect( 0.0f, 0.0f, 1.0f, 1.0f ) );
		
		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		Material mat = AppInstance.Instance._MaterialResourceManager.LoadMaterial( MaterialFilePath, MaterialFileName );
		
		mr.material = mat;
		
		return go;
	}

	public static GameObject CreatePlane( Material material )
	{
		GameObject go = CreatePlane( new Rect( 0.0f, 0.0f, 1.0f, 1.0f ) );

		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		
		mr.material = material;

		return go;
	}
	#endregion

	#region Hierarchy 아래 GameObject 있으면 처리.

	public static GameObject FindChildGameObject( GameObject go, string Name )
	{
		if( go != null )
		{
			return RecursiveFindGameObject( go, Name );
		}

		return null;
	}
	
	/// <summary>
	/// Child들 중에서 Name과 같은 이름을 가진 GameObject를 찾아 리턴.
	/// </summary>
	/// <param name="go"></param>
	/// <param name="name"></param>
	/// <returns></returns>
	static GameObject RecursiveFindGameObject( GameObject go, string name )
	{
		int Child_ChildCount = go.transform.childCount;
		
		// Each child is compared by name before its own subtree is searched, and each subtree is
		// searched fully before the next sibling. So if the root has children A (holding X) and X,
		// the X under A is returned. go itself is never compared.
		for( int i = 0; i < Child_ChildCount; ++i )
		{
			Transform t = go.transform.GetChild( i );

			if( t != null )
			{
				#region 이름이 같을 때에 Transform을 리턴.
				if( t.gameObject.name == name )
					return t.gameObject;
				#endregion
				
				GameObject go_temp = RecursiveFindGameObject( t.gameObject, name );
				#region 찾고자하던 GameObject를 찾았을 때 찾아 온 GameObject를 리턴한다.
				if( go_temp != null )
					return go_temp;
				#endregion
			}
		}
		
		return null;
	}
	#endregion

	/// <summary>
	/// Layer를 변경하는 재귀함수.
	/// </summary>
	/// <param name="go"></param>
	/// <param name="layer"></param>
	public static void SetLayer( GameObject go, int layer )
	{
		// This recurses through every descendant, inactive ones too, since a Transform's children
		// include them.
		go.layer = layer;

		Transform tr = go.transform;
		int Count = tr.childCount;
		
		for( int i = 0; i < Count; ++i )
		{
			Transform t = tr.GetChild( i );
			
			SetLayer( t.gameObject, layer );
		}
	}

	#region 각종 계산식, 엑셀에서 뽑은 값으로 다양한 계산식이 나옴. 효과.
	/// <summary>
	/// 기존 값, 적용되는 값을 받아, 엑셀에 정의된 공식으로 계산하여 수치를 리턴함.
	/// </summary>
	/// <param name="Info"> 엑셀에서 읽어온 값에 대해 특정 효과에 대한 연산 정보</param>
	/// <returns></returns>
	public static float Calculation_Excel_Effect( float Calcu_Res_Value, float Calcu_Target_Value, ExcelData_EffectDataInfo Info )
	{
		float result_value = 0.0f;

		// Stage one combines the target value with _EffectValue. Stage two combines the base
		// Calcu_Res_Value with that result. Example: target 100, value 20, Percent gives 20; then
		// PlusAfterReplace with a base of 50 gives 70. A calculation type matching no case leaves
		// stage one at 0.
		switch( Info._eGameEffectCalculationType )
		{
		case eGameEffectCalculationType.Plus:
		{
			result_value = Calcu_Target_Value + Info._EffectValue;
			break;
		}

		case eGameEffectCalculationType.Minus:
		{
			result_value = Calcu_Target_Value - Info._EffectValue;
			break;
		}

		case eGameEffectCalculationType.Multiple:
		{
			result_value = Calcu_Target_Value * Info._EffectValue;
			break;
		}

		case eGameEffectCalculationType.Divide:
		{
			result_value = Calcu_Target_Value / Info._EffectValue;
			break;
		}

		case eGameEffectCalculationType.Percent:
		{
			result_value = Calcu_Target_Value * ( Info._EffectValue / 100.0f );
			break;
		}
		}

		// A substitution type outside these four returns the stage-one value unchanged. Division
		// by zero follows float rules and yields infinity or NaN rather than throwing.
		switch( Info._eGameEffectSubstitutionType )
		{
		case eGameEffectSubstitutionType.PlusAfterReplace:
		{
			result_value = Calcu_Res_Value + result_value;
			break;
		}

		case eGameEffectSubstitutionType.MinusAfterReplace:
		{
			result_value = Calcu_Res_Value - result_value;
			break;
		}

		case eGameEffectSubstitutionType.MultipleAfterReplace:
		{
			result_value = Calcu_Res_Value * result_value;
			break;
		}

		case eGameEffectSubstitutionType.DivideAfterReplace:
		{
			result_value = Calcu_Res_Value / result_value;
			break;
		}
		}

		return result_value;
	}
	#endregion

	#region 입력한 좌표의 높이를 계산함 - 높이 추출
	/// <summary>
	/// 원점에서 x,z를 찾을 때 나오는 Object들의 최대 높이에 대한 결과값을 리턴
	/// </summary>
	/// <param name="x"> 원점 x </param>
	/// <param name="z"> 원점 z </param>
	/// <returns> 최대 높이값 </returns>
	public static float GetObjectPickingTopHeight( string LayerName, float x, float z )
	{
		// The ray starts at y = 100000 and reaches 1,000,000 units down, so surfaces between
		// 100000 and -900000 can be hit. Raycast reports the nearest hit, which is the topmost
		// surface at (x, z).
		Ray ray  = new Ray( new Vector3( x, 100000.0f, z ), new Vector3( 0.0f, -1.0f, 0.0f ) );
		
		RaycastHit hit;
		int layerMask = 1 << LayerMask.NameToLayer( LayerName );
		if( Physics.Raycast( ray, out hit, 1000000.0f, layerMask ) )
		{
			return hit.point.y;
		}
		
		// A miss returns 0, the same value as ground lying at height 0.
		return 0.0f;
	}
	/// <summary>
	/// 원점에서 x,z를 찾을 때 Landscape의 최대 높이에 대한 결과값을 리턴
	/// </summary>
	/// <param name="x"> 원점 x </param>
	/// <param name="z"> 원점 z </param>
	/// <returns> 최대 높이값 </returns>
	public static float GetLandScapeHeight( float x, float z )
	{
		return GetObjectPickingTopHeight( "LandScape", x, z );
	}
	#endregion

	#region 계산식
	/// <summary>
	/// 각종 연산 처리 계산식 모음 - 특정 객체의 게임 처리 속도 배율을 리턴
	/// </summary>
	/// <param name="character"></param>
	/// <returns></returns>
	public static float GetCharacterGameProcessSpeed( Character character )
	{
		return GetCharacterGameProcessSpeed( character.GetCharacterType() );
	}

	/// <summary>
	/// 각종 연산 처리 계산식 모음 - 특정 객체의 게임 처리 속도 배율을 리턴
	/// </summary>
	/// <param name="eType"></param>
	/// <returns></returns>
	public static float GetCharacterGameProcessSpeed( eCharacterType eType )
	{
		// The speeds are static fields in GameInfo shared by all characters of a type. Any type
		// other than player or enemy gets 1.0.
		switch( eType )
		{
		case eCharacterType.eCharacter_Player:
			return GameInfo._GameProcessSpeed_Player;

		case eCharacterType.eCharacter_Enemy:
			return GameInfo._GameProcessSpeed_Enemy;
		}

		return 1.0f;
	}

	/// <summary>
	/// 특정 객체의 게임 처리 속도 배율을 설정,
	/// </summary>
	/// <param name="character"></param>
	/// <param name="Speed"></param>
	public static void SetCharacterGameProcessSpeed( Character character, float Speed )
	{
		SetCharacterGameProcessSpeed( character.GetCharacterType(), Speed );
	}

	/// <summary>
	/// 특정 객체의 게임 처리 속도 배율을 설정,
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="Speed"></param>
	public static void SetCharacterGameProcessSpeed( eCharacterType eType, float Speed )
	{
		// Types other than player or enemy are ignored, so their speed stays fixed at 1.0.
		switch( eType )
		{
		case eCharacterType.eCharacter_Player:
			GameInfo._GameProcessSpeed_Player = Speed;
			break;

		case eCharacterType.eCharacter_Enemy:
			GameInfo._GameProcessSpeed_Enemy = Speed;
			break;
		}
	}
	#endregion

	#region 쿼터니언 값 찾음
	public static Quaternion MatrixToQuaternion( Matrix4x4 matrix ) 
	{
		// For a pure rotation, r = 1 + trace = 4w². When r is at most 1e-8, as for rotations near
		// 180 degrees, identity is returned. For the identity matrix: r = 4, s = 4, w = 1 and x =
		// y = z = 0.
		float r = 1.0f + matrix[ 0 ] + matrix[ 5 ] + matrix[ 10 ];
		
		Quaternion q = Quaternion.identity;

		if( r > 0.00000001f ) 
		{ 
			float s = Mathf.Sqrt( r ) * 2.0f;
			
			// The indexer is column-major, [ row + column * 4 ]: q.x = ( m21 - m12 ) / s and so on.
			q.x = ( matrix[ 6 ] - matrix[ 9  ] ) / s;
			q.y = ( matrix[ 8 ] - matrix[ 2  ] ) / s;
			q.z = ( matrix[ 1 ] - matrix[ 4  ] ) / s;
			q.w = 0.25f * s;

			return q;
		}

		return q;
	}

	#endregion

	/// <summary>
	/// 배타적 부모 항목 설정
	/// </summary>
	/// <param name="child"> 자식 </param>
	/// <param name="parent"> 부모 </param>
	public static void SetParent( GameObject child, GameObject parent )
	{
		//switch parents
		child.transform.parent = parent.transform;
	}

	public static void encipher_xtea(uint num_rounds, ref uint[] v, uint[] key)
	{
		// Only v[0] and v[1] are read and written, so v needs at least two elements. key needs
		// four entries, since every index is masked to 0–3. uint arithmetic wraps without checks.
		uint        v0 = v[0],v1 = v[1];
		uint		i;
		uint        sum = 0;
		uint        delta = 0x9E3779B9;

		for (i = 0; i < num_rounds; i++)
		{
			// Each round updates both halves. The first half uses the key picked by the low two
			// bits of sum. The second half uses bits 11–12, after sum has grown by delta.
			v0 += ( ( (v1 << 4 ) ^ ( v1 >> 5 ) ) + v1 ) ^ ( sum + key[ ( sum & 0x3 ) ] );
			sum += delta;
			v1 += ( ( (v0 << 4 ) ^ ( v0 >> 5 ) ) + v0 ) ^ ( sum + key[ ( sum >> 11 ) & 0x3 ] );
		}

		v[0] = v0;
		v[1] = v1;
	}

	/// <summary>
	/// num_rounds - 일종의 매질 계수 ( 2배 )
	/// v - 인코딩할 대상 
	/// key = 인코딩 암호 데이터
	/// </summary>
	/// <param name="num_rounds"></param>
	/// <param name="v"></param>
	/// <param name="key"></param>
	public static void decipher_xtea(uint num_rounds, ref uint[] v, uint[] key)
	{
		uint        v0 = v[0],v1 = v[1];
		uint		i;
		uint        delta = 0x9E3779B9;
		// delta times num_rounds wraps to the sum that encipher_xtea ends with for the same count.
		// Each step then runs in reverse order with subtraction, so the same num_rounds and key
		// restore v.
		uint        sum = delta * num_rounds;

		for (i = 0; i < num_rounds; i++)
		{
			v1 -= ( ( ( v0 << 4 ) ^ ( v0 >> 5 ) ) + v0 ) ^ ( sum + key[ ( sum >> 11 ) & 0x3 ] );
			sum -= delta;
			v0 -= ( ( ( v1 << 4 ) ^ ( v1 >> 5 ) ) + v1 ) ^ ( sum + key[sum & 0x3] );
		}

		v[0] = v0;
		v[1] = v1;
	}

	public static void EncodePasscodeXTea( string input, ref byte[] EncodeBuffer, uint[] nKeys )
	{
		// The input is copied into EncodeBuffer up to 32 bytes, stopping at the first zero byte.
		// EncodeBuffer must hold at least 32 bytes.
		byte[] InputData = System.Text.Encoding.Default.GetBytes( input );
		
		EncodeBuffer.Initialize();

		for( int i = 0; i < 32; ++i )
		{
			if( i >= InputData.Length || InputData[ i ] == 0 )
				break;

			EncodeBuffer[ i ] = InputData[ i ];
		}

		int first = 0;
		int second = 4;
		
		//  Example list of (first, second) pairs to perform XTEA encyption/decryption on:
		//  (0,4) , (8,12) , (16,20) , (24,28)

		for( int i = 0; i < 4; ++i )
		{
			uint[] indata = new uint[ 2 ];

			indata[ 0 ] = EncodeBuffer[ first ];
			indata[ 1 ] = EncodeBuffer[ second ];
			
			encipher_xtea( 32, ref indata, nKeys );
			
			// The byte cast keeps only the low 8 bits of each enciphered word.
			EncodeBuffer[ first ] = (byte) indata[ 0 ];
			EncodeBuffer[ second ] = (byte) indata[ 1 ]; 
			
			first += 8;
			second += 8;
		}
	}
}
