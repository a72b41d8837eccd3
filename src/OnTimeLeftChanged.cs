/*
 * Game event with a public timeLeft float that its constructor does not set.
 */
using UnityEngine;

public class OnTimeLeftChanged : GameEvent {
	public const string NAME = "OnTimeLeftChanged";
	public IAction CurrentState;
    public float timeLeft;

	public OnTimeLeftChanged() {
		name = NAME;
	}
	
}
