/*
 * Game event named OnActionGameUnPause, with an unset CurrentState IAction field.
 */
using UnityEngine;

public class OnActionGameUnPause : GameEvent {
	public const string NAME = "OnActionGameUnPause";
	public IAction CurrentState;
	
	public OnActionGameUnPause() {
		name = NAME;
	}
}
