/*
 * Base record for one loaded asset: path, name, version, resulting object and whether a load was
 * attempted, plus the blocks to notify. Subclasses fill these fields. Remove does nothing here;
 * subclasses can override it to release loaded data.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetLoader
{
	protected Object _Object;

	/// <summary>
	/// Read by AssetBundleBlock.Check; a batch completes only when this is true for every loader.
	/// </summary>
	protected bool _IsLoadingAttempt = false;

	protected List<AssetBundleBlock> _AssetBundleBlockList = new List<AssetBundleBlock>();

	protected string _FilePath = string.Empty;
	protected string _FileName = string.Empty;

	protected int _Version = 1;

	public void AddAssetBundleBlock(AssetBundleBlock assetBundleBlock)
	{
		_AssetBundleBlockList.Add (assetBundleBlock);
	}

	public void SetFilePath(string FilePath)
	{
		_FilePath = FilePath;
	}

	public string GetFilePath()
	{
		return _FilePath;
	}

	public void SetFileName(string FileName)
	{
		_FileName = FileName;
	}

	public string GetFileName()
	{
		return _FileName;
	}

	public int GetVersion()
	{
		return _Version;
	}
	
	public Object GetObject()
	{
		return _Object;
	}

	public bool IsLoadingAttempt()
	{
		return _IsLoadingAttempt;
	}

	public virtual void Remove()
	{
	}
};
