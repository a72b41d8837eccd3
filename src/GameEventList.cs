/*
 * Keeps one process-wide registry of events keyed by their names, shared by every caller through
 * static methods.
 */
using System.Collections.Generic;

public class GameEventList
{
	private static Dictionary<string, GameEvent> eventsByName = new Dictionary<string, GameEvent>();

	public static void RegisterEvent(GameEvent evn)
	{
		// Dictionary.Add throws on a name that is already registered, so each name maps to exactly
		// one event.
		GameEventList.eventsByName.Add(evn.Name, evn);
	}

	public static void UnregisterEvent(GameEvent evn)
	{
		if (GameEventList.eventsByName.ContainsKey(evn.Name))
		{
			GameEventList.eventsByName.Remove(evn.Name);
		}
	}

	public static GameEvent[] GetAllEvents()
	{
		// Copies the events into a new array, so later registrations leave the returned array
		// unchanged.
		GameEvent[] events = new GameEvent[GameEventList.eventsByName.Count];
		Dictionary<string, GameEvent>.Enumerator enumerator = GameEventList.eventsByName.GetEnumerator();
		int count = 0;
		while (enumerator.MoveNext())
		{
			events[count++] = enumerator.Current.Value;
		}
		return events;
	}
}
