/*
 * Holds a TextAsset reference set on the component; Awake does nothing.
 */
using UnityEngine;

public class BinaryAssets : MonoBehaviour {

	public TextAsset _TextAsset;

	void Awake ()
	{
	}
}
