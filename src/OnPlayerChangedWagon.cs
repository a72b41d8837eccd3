/*
 * Game event carrying the LevelChunkUnit given to its constructor, plus an unset CurrentState.
 */
using UnityEngine;

public class OnPlayerChangedWagon : GameEvent {
	public const string NAME = "OnPlayerChangedWagon";
	public IAction CurrentState;
	public LevelChunkUnit unit;

	public OnPlayerChangedWagon(LevelChunkUnit unit) {
		name = NAME;
		this.unit = unit;
	}
}
