/*
 * Game event named OnActionGameStart, with a CurrentState IAction slot left unset.
 */
using UnityEngine;

public class OnActionGameStart : GameEvent {
	public const string NAME = "OnActionGameStart";
	public IAction CurrentState;
	
	public OnActionGameStart() {
		name = NAME;
	}
}
