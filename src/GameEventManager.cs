using System.Collections.Generic;

/// <summary>
/// Ticks the game events. Events ask for their own removal from inside their Update (OnDone), so
/// removal is deferred as Drop_ItemManager and EnemyManager defer theirs: a removed event gets
/// no further Update, and OnDestroy once, when the pending list is applied.
/// </summary>
public class GameEventManager
{
	private List<GameEvent>			_GameEventList			= new List<GameEvent>();
	private List<GameEvent>			_RemoveGameEventList	= new List<GameEvent>();

	public GameEventManager()
	{
	}

	public void			AddGameEvent(GameEvent gameEvent)
	{
		if (gameEvent != null)
		{
			_GameEventList.Add(gameEvent);
		}
	}

	public void			RemoveGameEvent(GameEvent gameEvent)
	{
		if (gameEvent != null && _RemoveGameEventList.Contains(gameEvent) == false)
		{
			_RemoveGameEventList.Add(gameEvent);
		}
	}

	public void			RemoveGameEvent(eGameEventType eType)
	{
		foreach (GameEvent gameEvent in _GameEventList)
		{
			if (gameEvent.GetGameEventType() == eType)
			{
				RemoveGameEvent(gameEvent);
			}
		}
	}

	public void			RemoveGameEventAll()
	{
		foreach (GameEvent gameEvent in _GameEventList)
		{
			RemoveGameEvent(gameEvent);
		}
	}

	public void			Update()
	{
		UpdateRemove();

		// Events added during this loop wait for the next frame.
		GameEvent[] gameEvents = _GameEventList.ToArray();
		foreach (GameEvent gameEvent in gameEvents)
		{
			if (_RemoveGameEventList.Contains(gameEvent) == false)
			{
				gameEvent.Update();
			}
		}

		UpdateRemove();
	}

	private void		UpdateRemove()
	{
		GameEvent[] removeEvents = _RemoveGameEventList.ToArray();
		_RemoveGameEventList.Clear();

		foreach (GameEvent gameEvent in removeEvents)
		{
			if (_GameEventList.Remove(gameEvent))
			{
				gameEvent.OnDestroy();
			}
		}
	}
}
