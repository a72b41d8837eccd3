/*
 * Game event named OnActionGameEnd, carrying an optional IAction in CurrentState.
 */
using UnityEngine;

public class OnActionGameEnd : GameEvent {
	public const string NAME = "OnActionGameEnd";
	public IAction CurrentState;
	
	public OnActionGameEnd() {
		name = NAME;
	}
}
