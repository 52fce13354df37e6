/*
 * Loads an asset synchronously from Resources at "FilePath/FileName", without using the extension,
 * and marks the attempt as done whether or not the object was found.
 */
using UnityEngine;

public class LocalAssetLoader : AssetLoader
{
	public UnityEngine.Object LoadAssetFile(string FilePath, string FileName, string Extension)
	{
		_FilePath = FilePath;
		_FileName = FileName;
		string ResourcePath = string.Format("{0}/{1}", FilePath, FileName);
		_Object = Resources.Load (ResourcePath, typeof(UnityEngine.Object));
		_IsLoadingAttempt = true;

		return _Object;
	}
};
