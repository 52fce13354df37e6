/*
 * Abstract base for parsed data tables: each subclass fills itself from a column count, a row
 * count and a flat string array. Subclasses can use the shared converters, which map one-character
 * operator strings to game effect enums.
 */
using UnityEngine;

public abstract class ExcelData_Base
{
	/// <summary>
	/// Called by ExcelDataManager with counts parsed from the converted asset and with its data
	/// strings.
	/// </summary>
	public abstract void Load( int ColumnCount, int RowCount, string[] Datas );
	
	//-------------------------------------------------------------------
	// Convert 
	//-------------------------------------------------------------------
	protected eGameEffectCalculationType Convert_GameEffectCalculationType( string Data )
	{
		// Matches the whole string exactly; "%" gives Percent, and any other text, including null
		// or a symbol with spaces around it, gives None.
		if( "+" == Data )
		{
			return eGameEffectCalculationType.Plus;
		}
		else if( "-" == Data )
		{
			return eGameEffectCalculationType.Minus;			
		}
		else if( "*" == Data )
		{
			return eGameEffectCalculationType.Multiple;			
		}
		else if( "/" == Data )
		{
			return eGameEffectCalculationType.Divide;			
		}
		else if( "%" == Data )
		{
			return eGameEffectCalculationType.Percent;			
		}

		return eGameEffectCalculationType.None;
	}

	//-------------------------------------------------------------------
	// Convert 
	//-------------------------------------------------------------------
	protected eGameEffectSubstitutionType Convert_GameEffectSubstitutionType( string Data )
	{
		// The same symbols map differently here: "+" gives PlusAfterReplace rather than Plus, "="
		// gives Replace, and "%" falls through to None.
		if( "=" == Data )
		{
			return eGameEffectSubstitutionType.Replace;
		}
		else if( "+" == Data )
		{
			return eGameEffectSubstitutionType.PlusAfterReplace;			
		}
		else if( "-" == Data )
		{
			return eGameEffectSubstitutionType.MinusAfterReplace;			
		}
		else if( "*" == Data )
		{
			return eGameEffectSubstitutionType.MultipleAfterReplace;			
		}
		else if( "/" == Data )
		{
			return eGameEffectSubstitutionType.DivideAfterReplace;			
		}

		return eGameEffectSubstitutionType.None;
	}

}
