/*
 * Downloads one asset bundle with WWW as a coroutine, choosing the URL by platform. It then stores
 * the bundle's main asset and tells every attached block that loading has finished, passing null
 * on failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleLoader : AssetLoader {

	WWW _www;

	public IEnumerator LoadAssetBundleFile(int Version)
	{
		_Version = Version;
		
		string flatformName = Application.platform.ToString ();
		string url = string.Empty;
	
		if (flatformName == "WindowsEditor") {
			url = "file://" + Application.dataPath + "/AssetBundle/WindowsEditor/" + _FilePath + "/" + _FileName + ".assetbundle";
		} else {
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				url = GameDefine._AssetBundleURL + "/Android/" + _FilePath + "/" + _FileName + ".assetbundle";
				break;

			case RuntimePlatform.IPhonePlayer:
				url = GameDefine._AssetBundleURL + "/iPhone/" + _FilePath + "/" + _FileName + ".assetbundle";
				break;
			}
		}

		// A version of -1 bypasses the cache. Any other value lets LoadFromCacheOrDownload reuse a
		// cached copy of that version.
		if (Version != -1) {
			_www = WWW.LoadFromCacheOrDownload (url, Version);
		} else {
			_www = new WWW (url);
		}

		yield return _www;
		
		// Set before the error check, so a failed download still counts as attempted and does not
		// hold its block's batch open.
		_IsLoadingAttempt = true;

		if (null != _www && true == string.IsNullOrEmpty(_www.error)) {
			Object[] materials = _www.assetBundle.LoadAll(typeof(Material));
			_Object = _www.assetBundle.mainAsset;
			
			foreach(Material mat in materials)
			{
				string shaderName = mat.shader.name;
				// Looks up each material's shader again by name, so the material uses the shader
				// found in the running player.
				mat.shader = Shader.Find(shaderName);
			}

			foreach(AssetBundleBlock ob in _AssetBundleBlockList)
			{
				_IsLoadingAttempt = true;
				ob.LoadComplete(_FilePath, _FileName, _Object);
			}
		} else {
			foreach(AssetBundleBlock ob in _AssetBundleBlockList)
			{
				ob.LoadComplete (_FilePath, _FileName, null);
			}
		}
	}

	public override void Remove()
	{
		// Unload(true) also destroys the objects that were loaded from the bundle.
		if (null != _www && true == string.IsNullOrEmpty(_www.error)) {
			if (null != _www.assetBundle) {
				_www.assetBundle.Unload(true);
			}
			_www = null;
		}
	}
};
