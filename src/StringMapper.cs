/*
 * Holds an ordered string array as a Unity ScriptableObject asset.
 */
using UnityEngine;

public class StringMapper : ScriptableObject
{
	public string [] content;
	
	public StringMapper( string [] content )
	{
		this.content = content;
	}
}
