/*
 * Data-free game event identified only by its OnPlayerCheckpoint name.
 */
using UnityEngine;

public class OnPlayerCheckpoint : GameEvent
{
    public const string NAME = "OnPlayerCheckpoint";

    public OnPlayerCheckpoint()
    {
        this.name = NAME;
    }
}
