/*
 * Game event named OnApplicationEnd, with an optional CurrentState IAction field.
 */
using UnityEngine;

public class OnApplicationEnd : GameEvent {
	public const string NAME = "OnApplicationEnd";
	public IAction CurrentState;
	
	public OnApplicationEnd() {
		name = NAME;
	}
}
