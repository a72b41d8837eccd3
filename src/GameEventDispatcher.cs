/*
 * The game's event bus. Listeners register under an event name, and Dispatch calls the ones
 * registered under the name the event carries (GameEvent.Name, set by each On* event class).
 */
using System.Collections.Generic;

public static class GameEventDispatcher
{
	private static Dictionary<string, OnGameEvent> listeners = new Dictionary<string, OnGameEvent>();

	public static void AddListener(string eventName, OnGameEvent listener)
	{
		OnGameEvent current;
		listeners.TryGetValue(eventName, out current);
		listeners[eventName] = current + listener;
	}

	public static void RemoveListener(string eventName, OnGameEvent listener)
	{
		OnGameEvent current;
		if (listeners.TryGetValue(eventName, out current))
		{
			listeners[eventName] = current - listener;
		}
	}

	public static void Dispatch(object sender, GameEvent e)
	{
		OnGameEvent current;
		if (listeners.TryGetValue(e.Name, out current) && current != null)
		{
			current(sender, e);
		}
	}
}
