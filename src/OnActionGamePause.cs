/*
 * Game event named OnActionGamePause, with a CurrentState field for an IAction.
 */
using UnityEngine;

public class OnActionGamePause : GameEvent {
	public const string NAME = "OnActionGamePause";
	public IAction CurrentState;
	
	public OnActionGamePause() {
		name = NAME;
	}
}
