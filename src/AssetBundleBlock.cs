/*
 * Groups asset loads into one batch and fires _LOAD_Complete once every loader in the batch
 * reports a load attempt. Loaders are keyed by path plus file name. LoadAssetBundleFile here loads
 * through Resources synchronously and registers a loader only when an object is found. Checking
 * begins with CheckStart; after that, each LoadComplete call runs Check again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleBlock : MonoBehaviour
{
	public delegate void LOAD_DELEGATE(AssetBundleBlock assetBundleBlock);
	public event LOAD_DELEGATE _LOAD_Complete;

	Dictionary<string, AssetLoader> _AssetLoaderTable = new Dictionary<string, AssetLoader>();

	AssetLoader _AssetLoader_ForUpdate = null;

	bool _IsCheckStart = false;

	/// <summary>
	/// Static, so it is shared by all blocks; it is set to false once any local resource loads.
	/// </summary>
	public static bool _IsAssetBundleLoad = true;

	public void AddCallback(LOAD_DELEGATE function)
	{
		_LOAD_Complete += function;
	}
	
	public void ReleaseCallback(LOAD_DELEGATE function)
	{
		_LOAD_Complete -= function;
	}

	public void LoadAssetBundleFile(string FilePath, string FileName, string Extension, int Version)
	{
		
		LocalAssetLoader LocalLoader = new LocalAssetLoader ();
		LocalLoader.AddAssetBundleBlock (this);
		LocalLoader.SetFilePath (FilePath);
		LocalLoader.SetFileName (FileName);
		UnityEngine.Object AssetFileObject;
		AssetFileObject = LocalLoader.LoadAssetFile (FilePath, FileName, Extension);

		if (null != AssetFileObject) {
			_IsAssetBundleLoad = false;
			_AssetLoader_ForUpdate = LocalLoader;
			// The key is the plain concatenation FilePath + FileName. Dictionary.Add throws if the
			// same pair is added twice.
			_AssetLoaderTable.Add(FilePath + FileName, (AssetLoader)LocalLoader);
			LoadComplete(FilePath, FileName, AssetFileObject);
		}
	}

	public void LoadComplete(string FilePath, string FileName, UnityEngine.Object ob)
	{
		if (true == _IsCheckStart) {
			Check ();
		}
	}

	public void CheckStart()
	{
		_IsCheckStart = true;
		Check ();
	}

	public UnityEngine.Object FindAsset(string FilePath, string FileName)
	{
		if (_AssetLoaderTable.ContainsKey(FilePath + FileName)) {
			return _AssetLoaderTable [FilePath + FileName].GetObject ();
		}

		return null;
	}

	public AssetLoader FindAssetLoader(string FilePath, string FileName)
	{
		if (_AssetLoaderTable.ContainsKey(FilePath + FileName)) {
			return _AssetLoaderTable [FilePath + FileName];
		}

		return null;
	}

	public bool IsRequestAsset(string FilePath, string FileName)
	{
		if (_AssetLoaderTable.ContainsKey(FilePath + FileName)) {
			return true;
		}

		return false;
	}

	void Check()
	{
		bool IsToltalComplete = true;

		// An empty table counts as complete, so a batch with no loaded files fires as soon as
		// checking starts.
		foreach (KeyValuePair<string, AssetLoader> ob in _AssetLoaderTable) {
			if (false == ob.Value.IsLoadingAttempt ()) {
				IsToltalComplete = false;
			}
		}

		if (true == IsToltalComplete) {
			// Clearing the flag stops later LoadComplete calls from firing the event again.
			_IsCheckStart = false;
			StopAllCoroutines();
			_LOAD_Complete (this);
		}
	}

	public AssetLoader GetAssetLoader_ForUpdate()
	{
		return _AssetLoader_ForUpdate;
	}

	/// <summary>
	/// Calls each loader's Remove before the table is cleared, so loaders that override it can
	/// release what they loaded.
	/// </summary>
	public void RemoveAll()
	{
		foreach (KeyValuePair<string, AssetLoader> ob in _AssetLoaderTable) {
			ob.Value.Remove();
		}

		_AssetLoaderTable.Clear ();
	}
};
