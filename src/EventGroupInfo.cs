using System.Collections.Generic;

/// <summary>
/// The animation events of one clip of one model, in file order.
/// </summary>
public class EventGroupInfo
{
	private List<EventInfo>		_EventInfoList	= new List<EventInfo>();

	public void		AddEventInfo( EventInfo eventInfo )
	{
		_EventInfoList.Add( eventInfo );
	}

	public int		GetNumEventInfo()
	{
		return _EventInfoList.Count;
	}

	public EventInfo	GetEventInfo_byIndex( int Index )
	{
		if( Index < 0 || Index >= _EventInfoList.Count )
			return null;

		return _EventInfoList[ Index ];
	}
}
