using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One wave file: the wave pattern attributes, in the order their rows appear.
///
/// The file is a TextAsset (Resources/LevelDesign/<Stage>/Wave/Wave_NN.txt, with a Wave_Data row
/// "LevelDesign/<Stage>/Wave", "Wave_NN"). Plain text, one record a line:
///
///   # a comment                     blank lines and lines starting with '#' are skipped
///   <PatternFileName>  <AppearInterval>  <MoveSpeed>  <AttackValue>  <StaminaValue>
///
/// Fields are separated by tabs or spaces; numbers use '.' as decimal point.
/// - PatternFileName : a file under LevelDesign/<Stage>/WavePattern (read by WavePatternInfo); it
///   needs a Wave_Data row "LevelDesign/<Stage>/WavePattern", name. One wave must not name the same
///   pattern twice: both would be loaded into one asset block under the same key.
/// - AppearInterval  : seconds; an enemy taller than one row waits (Size_Y - 1) * AppearInterval / 2.
/// - MoveSpeed, AttackValue, StaminaValue : added to the Enemy_Data speed, attack and HP of every
///   enemy of that pattern.
/// Each pattern's rows follow those of the pattern before it. A line with another number of
/// fields, or with a number that does not parse, is left out and logged as an error.
/// </summary>
public class WaveInfo
{
	private List<WavePatternAttribute>	_WavePatternAttributeList	= new List<WavePatternAttribute>();

	public WaveInfo()
	{
	}

	public void		LoadFile( TextAsset textAsset )
	{
		_WavePatternAttributeList.Clear();
		if( textAsset == null )
			return;

		string[] lines = textAsset.text.Split( '\n' );
		for( int i = 0; i < lines.Length; i++ )
		{
			string line = lines[ i ].Trim();
			if( line.Length == 0 || line.StartsWith( "#" ) )
				continue;

			string[] fields = line.Split( new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries );
			WavePatternAttribute attribute = new WavePatternAttribute();
			if( fields.Length != 5
				|| !float.TryParse( fields[ 1 ], NumberStyles.Float, CultureInfo.InvariantCulture, out attribute._AppearInterval )
				|| !float.TryParse( fields[ 2 ], NumberStyles.Float, CultureInfo.InvariantCulture, out attribute._MoveSpeed )
				|| !float.TryParse( fields[ 3 ], NumberStyles.Float, CultureInfo.InvariantCulture, out attribute._AttackValue )
				|| !float.TryParse( fields[ 4 ], NumberStyles.Float, CultureInfo.InvariantCulture, out attribute._StaminaValue ) )
			{
				Debug.LogError( "WaveInfo " + textAsset.name + " line " + ( i + 1 ) + " skipped: " + line );
				continue;
			}
			attribute._WavePatternFileName = fields[ 0 ];
			_WavePatternAttributeList.Add( attribute );
		}
	}

	public int		GetNumWavePatternAttribute()
	{
		return _WavePatternAttributeList.Count;
	}

	public WavePatternAttribute	GetWavePatternAttribute_byIndex( int Index )
	{
		if( Index < 0 || Index >= _WavePatternAttributeList.Count )
			return null;

		return _WavePatternAttributeList[ Index ];
	}
}
