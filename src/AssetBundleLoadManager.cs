/*
 * Creates and tracks AssetBundleBlock components under one persistent parent GameObject. Callers
 * open a block with Begin, queue loads with LoadAssetBundleFile, and then call End to start its
 * completion check. The current block is state shared by those three calls. Named blocks are
 * reused by name, while each unnamed call gets a new block.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleLoadManager
{
	public delegate void OnCharacterLoaded(GameObject obj, AssetBundleBlock block);

	GameObject _GameObject;

	Dictionary<string, AssetBundleBlock> _AssetBundleBlockTable = new Dictionary<string, AssetBundleBlock>();
	AssetBundleBlock _CurrAssetBundleBlock;

	/// <summary>
	/// Suffix that gives each unnamed block a distinct table key, such as Ignore0 or Ignore1.
	/// </summary>
	int _IgnoreCount = 0;

	public AssetBundleLoadManager()
	{
		_GameObject = new GameObject ("AssetBundleLoadManager");
		UnityEngine.Object.DontDestroyOnLoad (_GameObject);
	}

	AssetBundleBlock FindAssetBundleBlock(string Name)
	{
		if (_AssetBundleBlockTable.ContainsKey (Name)) {
			return _AssetBundleBlockTable [Name];
		}
	
		return null;
	}
	
	/// <summary>
	/// Returns true when a named block already existed. "Ignore" always creates a new block and
	/// returns false.
	/// </summary>
	public bool Begin(out AssetBundleBlock assetBundleBlock, string Name = "Ignore")
	{
		bool IsCreate = false;

		if (Name == "Ignore") {
			GameObject go = new GameObject ("AssetBundleBlock");
			go.transform.parent = _GameObject.transform;
			_CurrAssetBundleBlock = go.AddComponent<AssetBundleBlock> ();
			_AssetBundleBlockTable.Add("Ignore" + _IgnoreCount++, _CurrAssetBundleBlock);
		} else {
			_CurrAssetBundleBlock = FindAssetBundleBlock (Name);

			if (null == _CurrAssetBundleBlock) {
				GameObject go = new GameObject ("AssetBundleBlock");
				go.transform.parent = _GameObject.transform;
				_CurrAssetBundleBlock = go.AddComponent<AssetBundleBlock> ();
				_AssetBundleBlockTable.Add (Name, _CurrAssetBundleBlock);
			} else {
				IsCreate = true;
			}
		}

		assetBundleBlock = _CurrAssetBundleBlock;
		return IsCreate;
	}

	public void End()
	{
		_CurrAssetBundleBlock.CheckStart ();
		_CurrAssetBundleBlock = null;
	}

	public void LoadAssetBundleFile(string FilePath, string FileName, string Extension, int Version)
	{
		if (null == _CurrAssetBundleBlock) {
			// Debug.Break only pauses the editor; execution still continues to the next line.
			Debug.Break();
		}

		_CurrAssetBundleBlock.LoadAssetBundleFile (FilePath, FileName, Extension, Version);
	}

	public void LoadAssetBundleFile_ForOneFile(string FilePath, string FileName, string Extension, int Version, AssetBundleBlock.LOAD_DELEGATE callback, string Name = "Ignore")
	{
		bool IsCheck = Begin (out _CurrAssetBundleBlock, Name);

		// An existing named block is not loaded into again; the callback is only attached. End
		// then runs Check again, so an already complete block fires all of its callbacks once
		// more.
		if (false == IsCheck) {
			_CurrAssetBundleBlock.LoadAssetBundleFile (FilePath, FileName, Extension, Version);
		}

		_CurrAssetBundleBlock.AddCallback (callback);
		End ();
	}

	public void RemoveAll()
	{
		foreach(KeyValuePair<string, AssetBundleBlock> ob in _AssetBundleBlockTable)
		{
			ob.Value.RemoveAll();
			// The block's GameObject is destroyed immediately, before the table is cleared.
			UnityEngine.Object.DestroyImmediate(ob.Value.gameObject, true);
		}

		_AssetBundleBlockTable.Clear ();
	}
};
