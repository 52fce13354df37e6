using UnityEngine;

/// <summary>
/// One registered type, found by name through TypeManager.
/// </summary>
public class TypeObject
{
	public System.Type							_type				= null;

	public TypeObject( System.Type type )
	{
		_type = type;
	}
}
