using System.Collections.Generic;

public class GameEventList
{
	private static Dictionary<string, GameEvent> dic = new Dictionary<string, GameEvent>();

	public static void RegisterEvent(GameEvent evn)
	{
		GameEventList.dic.Add(evn.Name, evn);
	}

	public static void UnregisterEvent(GameEvent evn)
	{
		if (GameEventList.dic.ContainsKey(evn.Name))
		{
			GameEventList.dic.Remove(evn.Name);
		}
	}

	public static GameEvent[] GetAllEvents()
	{
		GameEvent[] events = new GameEvent[GameEventList.dic.Count];
		Dictionary<string, GameEvent>.Enumerator enumerator = GameEventList.dic.GetEnumerator();
		int count = 0;
		while (enumerator.MoveNext())
		{
			events[count++] = enumerator.Current.Value;
		}
		return events;
	}
}
