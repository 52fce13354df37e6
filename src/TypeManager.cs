using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static registry of types by name. ExcelDataManager registers each table class under its
/// eTableType name and creates the table from the type found here.
/// </summary>
public static class TypeManager
{
	private static Dictionary<string, TypeObject>		_TypeObjectTable	= new Dictionary<string, TypeObject>();

	public static void							AddTypeObject( string name, System.Type type )
	{
		// Registering again (a new ExcelDataManager after a restart) replaces the entry.
		_TypeObjectTable[name] = new TypeObject( type );
	}

	public static TypeObject					FindTypeObject( string name )
	{
		TypeObject typeObject = null;
		_TypeObjectTable.TryGetValue( name, out typeObject );
		return typeObject;
	}
}
