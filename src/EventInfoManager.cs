using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The animation events of every loaded model, by model file name and animation clip name.
///
/// A model's file is a TextAsset, Resources/AnimEvent/<Model>.prefab.txt (loaded as
/// "AnimEvent/<Model>.prefab" through a Resource_Data AnimEvent row). Plain text, one record a line:
///
///   # a comment                     blank lines and lines starting with '#' are skipped
///   Clip   <ClipName>
///   Event  <EventName> <Time> <EffectFileName> <BoneName> <X,Y,Z> <RX,RY,RZ> <Follow>
///
/// Fields are separated by tabs (a bone name may hold spaces); numbers use '.' as decimal point.
/// - Clip  : the animation clip the Event lines after it belong to (a clip named again goes on
///   adding to its group).
/// - Event : EventName is what AnimEventHandler acts on: "Attack" (counted and fired by projectile
///   effects), "Player_Attack" (the enemy hits the player), "Ball_Attack" (the hero's ball-hit
///   effect, the file comes from Hero_Data), "Trap_Falling"; any other name just plays its effect.
///   Time: seconds into the clip (>= 0). EffectFileName: a particle name, "-" for none. BoneName:
///   "Root" for the character's position, else a bone of the model. X,Y,Z: offset from the bone in
///   the bone's frame. RX,RY,RZ: the effect's rotation in degrees. Follow: "Yes" when the effect
///   follows the bone while it plays, "No" otherwise.
/// A line that is not one of these records, an Event before any Clip, another number of fields,
/// or a value that does not parse, is left out and logged as an error.
/// </summary>
public class EventInfoManager
{
	private Dictionary<string, Dictionary<string, EventGroupInfo>>	_ModelTable	= new Dictionary<string, Dictionary<string, EventGroupInfo>>();

	public EventInfoManager()
	{
	}

	/// <summary>
	/// Reads one model's file, replacing what was read for that model before. A null asset (the
	/// model has no event file) leaves it as it is.
	/// </summary>
	public void		LoadFile( string ModelFileName, TextAsset textAsset )
	{
		if( textAsset == null )
			return;

		Dictionary<string, EventGroupInfo> clipTable = new Dictionary<string, EventGroupInfo>();
		EventGroupInfo currGroup = null;

		string[] lines = textAsset.text.Split( '\n' );
		for( int i = 0; i < lines.Length; i++ )
		{
			string line = lines[ i ].Trim();
			if( line.Length == 0 || line.StartsWith( "#" ) )
				continue;

			string[] fields = line.Split( new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries );
			for( int f = 0; f < fields.Length; f++ )
				fields[ f ] = fields[ f ].Trim();
			if( fields[ 0 ] == "Clip" && fields.Length == 2 )
			{
				if( !clipTable.TryGetValue( fields[ 1 ], out currGroup ) )
				{
					currGroup = new EventGroupInfo();
					clipTable.Add( fields[ 1 ], currGroup );
				}
				continue;
			}

			float time;
			Vector3 vBonePosInterval, vEffectRotation;
			if( fields[ 0 ] == "Event" && fields.Length == 8 && currGroup != null
				&& float.TryParse( fields[ 2 ], NumberStyles.Float, CultureInfo.InvariantCulture, out time ) && time >= 0f
				&& ParseVector3( fields[ 5 ], out vBonePosInterval )
				&& ParseVector3( fields[ 6 ], out vEffectRotation )
				&& ( fields[ 7 ] == "Yes" || fields[ 7 ] == "No" ) )
			{
				string effectFileName = fields[ 3 ] == "-" ? string.Empty : fields[ 3 ];
				currGroup.AddEventInfo( new EventInfo( fields[ 1 ], time, effectFileName, fields[ 4 ], vBonePosInterval, vEffectRotation, fields[ 7 ] == "Yes" ) );
				continue;
			}

			Debug.LogError( "EventInfoManager " + ModelFileName + " line " + ( i + 1 ) + " skipped: " + line );
		}

		_ModelTable[ ModelFileName ] = clipTable;
	}

	/// <summary>
	/// The events of one clip of one model, or null when there are none.
	/// </summary>
	public EventGroupInfo	FindEventGroupInfo( string ModelFileName, string AnimName )
	{
		Dictionary<string, EventGroupInfo> clipTable;
		EventGroupInfo eventGroupInfo;
		if( _ModelTable.TryGetValue( ModelFileName, out clipTable ) && clipTable.TryGetValue( AnimName, out eventGroupInfo ) )
		{
			return eventGroupInfo;
		}

		return null;
	}

	private static bool	ParseVector3( string data, out Vector3 v )
	{
		v = Vector3.zero;
		string[] values = data.Split( ',' );
		return values.Length == 3
			&& float.TryParse( values[ 0 ], NumberStyles.Float, CultureInfo.InvariantCulture, out v.x )
			&& float.TryParse( values[ 1 ], NumberStyles.Float, CultureInfo.InvariantCulture, out v.y )
			&& float.TryParse( values[ 2 ], NumberStyles.Float, CultureInfo.InvariantCulture, out v.z );
	}
}
