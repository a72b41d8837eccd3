/*
 * Game event named OnApplicationStart, carrying a CurrentState IAction left unset.
 */
using UnityEngine;

public class OnApplicationStart : GameEvent {
	public const string NAME = "OnApplicationStart";

	public IAction CurrentState;
	
	public OnApplicationStart() {
		name = NAME;
	}
}
