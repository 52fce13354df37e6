/*
 * Picks one colour-variant material for each enemy entry marked for colour variation. OnLoad walks
 * the enemy table, records a random index for each such entry and queues its material files in one
 * bundle block. The load callback fills each entry's material list in table order and tells the
 * in-game scene this bundle is done. FindRandomMaterial then returns the material at the stored
 * index, giving the same one until Reset or Reset_ForEnemy draws again. Lookups only work after
 * the callback has run, since every material list stays empty until then.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭터 칼라 변수치 관련
public class CharacterColorVariable
{
	/// <summary>
	/// One record per enemy table entry with colour variation; _RandomValue indexes _MaterialList,
	/// whose order follows the entry's _ColorVariationList.
	/// </summary>
	private class CharacterColorVariationInfo
	{
		public		eCharacterType		_CharacterType ;
		public		uint				_TableID ;
		public		List<Material>		_MaterialList = new List<Material>() ;
		public		int					_RandomValue ; 
	}
	
	private	List<CharacterColorVariationInfo>	_CharacterColorVariationInfoList = new List<CharacterColorVariationInfo>() ;
	
	public CharacterColorVariable()
	{
	}
	
	public void OnLoad()
	{
		AssetBundleBlock assetBundleBlock ;
		// Begin's result is not checked here, so the material files are queued every time OnLoad
		// runs.
		AppInstance.Instance._AssetBundleLoadManager.Begin(out assetBundleBlock, "Ignore") ;
		
		ExcelData_EnemyData excelData_EnemyData = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>() ;
		
		int Count = excelData_EnemyData.GetNumItem() ;
		for(int i = 0 ; i < Count; i++)
		{
			ExcelData_EnemyDataInfo excelData_EnemyDataInfo = excelData_EnemyData.GetItem_byIndex(i);
			if(excelData_EnemyDataInfo != null)
			{
				if(excelData_EnemyDataInfo._IsColorVariation)
				{
					CharacterColorVariationInfo characterColorVariationInfo = new CharacterColorVariationInfo() ;
					
					characterColorVariationInfo._CharacterType = eCharacterType.eCharacter_Enemy ;
					characterColorVariationInfo._TableID = excelData_EnemyDataInfo._ID ;
					// Random.Range with int bounds excludes the upper end, so three variants give
					// 0, 1 or 2.
					characterColorVariationInfo._RandomValue = UnityEngine.Random.Range(0, excelData_EnemyDataInfo._ColorVariationList.Count);
					foreach(uint ResourceID in excelData_EnemyDataInfo._ColorVariationList)
					{
						ExcelData_ResourceData excelData_ResourceData = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>() ;
						ExcelData_ResourceDataInfo excelData_ResourceDataInfo = excelData_ResourceData._DataInfoTable[ResourceID] ;
						assetBundleBlock.LoadAssetBundleFile(excelData_ResourceDataInfo._FilePath, excelData_ResourceDataInfo._FileName, "mat", excelData_ResourceDataInfo._Version) ;
					}
					
					_CharacterColorVariationInfoList.Add(characterColorVariationInfo) ;
				}
			}
		}
		
		assetBundleBlock.AddCallback(OnComplete_ColorVariationLoad) ;
		AppInstance.Instance._AssetBundleLoadManager.End() ;
	}
	
	/// <summary>
	/// Looks the materials up in the same order they were queued, keeping list positions aligned
	/// with _RandomValue.
	/// </summary>
	public void OnComplete_ColorVariationLoad(AssetBundleBlock assetBundleBlock)
	{
		assetBundleBlock.ReleaseCallback(OnComplete_ColorVariationLoad) ;
		
		ExcelData_EnemyData excelData_EnemyData = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>() ;
		foreach(CharacterColorVariationInfo characterColorVariationInfo in _CharacterColorVariationInfoList)
		{
			// Enemy는 색변형이 가능 하다.
			if(characterColorVariationInfo._CharacterType == eCharacterType.eCharacter_Enemy)
			{
				ExcelData_EnemyDataInfo excelData_EnemyDataInfo = excelData_EnemyData.FindItem(characterColorVariationInfo._TableID) ;
				
				foreach(uint ResourceID in excelData_EnemyDataInfo._ColorVariationList)
				{
					ExcelData_ResourceData excelData_ResourceData = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>() ;
					ExcelData_ResourceDataInfo excelData_ResourceDataInfo = excelData_ResourceData._DataInfoTable[ResourceID] ;
					Material material = assetBundleBlock.FindAsset(excelData_ResourceDataInfo._FilePath, excelData_ResourceDataInfo._FileName) as Material ;
					characterColorVariationInfo._MaterialList.Add(material) ;
				}
			}
		}
		
		AppInstance.Instance._SceneManager.GetScene_InGame().LoadingComplete_AssetBundle(eInGameStartAssetBundleType.eInGameStartAssetBundle_ColorVarialtion) ;
	}
	
	/// <summary>
	/// Returns the material at the stored index without drawing again, or null when no entry
	/// matches both the type and the ID.
	/// </summary>
	public Material FindRandomMaterial(eCharacterType characterType, uint TableID)
	{
		foreach(CharacterColorVariationInfo characterColorVariationInfo in _CharacterColorVariationInfoList)
		{
			if(characterColorVariationInfo._CharacterType == characterType && characterColorVariationInfo._TableID == TableID)
			{
				return characterColorVariationInfo._MaterialList[characterColorVariationInfo._RandomValue] ;
			}
		}
		
		return null ;
	}
	
	public void Reset(eCharacterType characterType, uint TableID)
	{
		foreach(CharacterColorVariationInfo characterColorVariationInfo in _CharacterColorVariationInfoList)
		{
			if(characterColorVariationInfo._CharacterType == characterType && characterColorVariationInfo._TableID == TableID)
			{
				if(characterType == eCharacterType.eCharacter_Enemy)
				{
					ExcelData_EnemyData excelData_EnemyData = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>() ;
					ExcelData_EnemyDataInfo excelData_EnemyDataInfo = excelData_EnemyData.FindItem(TableID) ;
					// A repeat of the previous pick is stepped forward by one and wraps to 0, so
					// consecutive picks differ whenever there are at least two variants. With
					// three variants, a previous 2 and a new 2 give 0, and a previous 1 and a new
					// 1 give 2. With one variant the index stays 0.
					int ColorVariationValue = UnityEngine.Random.Range(0, excelData_EnemyDataInfo._ColorVariationList.Count) ;
					
					// 지난번과 결과가 같을 경우 범위내에서 재조정한다.
					if(ColorVariationValue == characterColorVariationInfo._RandomValue)
					{
						if(excelData_EnemyDataInfo._ColorVariationList.Count != 1)
						{
							if(ColorVariationValue < excelData_EnemyDataInfo._ColorVariationList.Count - 1)
							{
								characterColorVariationInfo._RandomValue = ColorVariationValue + 1 ;
							}
							else if(ColorVariationValue == excelData_EnemyDataInfo._ColorVariationList.Count - 1)
							{
								characterColorVariationInfo._RandomValue = 0 ;
							}
						}
						else
						{
							characterColorVariationInfo._RandomValue = ColorVariationValue ;
						}
					}
					else
					{
						characterColorVariationInfo._RandomValue = ColorVariationValue ;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Draws a new index for every enemy entry through Reset, which searches the list again for
	/// each one.
	/// </summary>
	public void Reset_ForEnemy()
	{
		foreach(CharacterColorVariationInfo characterColorVariationInfo in _CharacterColorVariationInfoList)
		{
			if(characterColorVariationInfo._CharacterType == eCharacterType.eCharacter_Enemy)
			{
				Reset(eCharacterType.eCharacter_Enemy, characterColorVariationInfo._TableID) ;
			}
		}
	}
}
