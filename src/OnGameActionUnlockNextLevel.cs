/*
 * Game event with no data, matched through its OnGameActionUnlockNextLevel name.
 */
using UnityEngine;

public class OnGameActionUnlockNextLevel : GameEvent
{
    public const string NAME = "OnGameActionUnlockNextLevel";

    public OnGameActionUnlockNextLevel()
    {
        this.name = NAME;
    }
}
