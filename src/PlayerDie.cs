/*
 * Game event with no data, identified by the name PlayerDie.
 */
using UnityEngine;

public class PlayerDie : GameEvent {
	public const string NAME="PlayerDie";
	
	public PlayerDie() {
		name = NAME;
	}
}
