/*
 * Game event named CharChangeState, with an IAction slot called CurrentState.
 */
using UnityEngine;

public class CharChangeState : GameEvent {
	public const string NAME = "CharChangeState";
	public IAction CurrentState;
	
	public CharChangeState() {
		name = NAME;
	}
}
