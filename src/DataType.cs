using UnityEngine;

/// <summary>
/// Loading kinds the data manager compares with the current scene. The title is the Logo scene,
/// where the tables are loaded and Logo.OnExcelDataLoadingComplete is called.
/// </summary>
public static class DataType
{
	public static class LoadingType
	{
		public const eSceneType					TITLE				= eSceneType.eSceneType_Logo;
	}
}
