/*
 * Game event with no payload, identified by its OnGameActionNewHighScore name.
 */
using UnityEngine;

public class OnGameActionNewHighScore : GameEvent
{
    public const string NAME = "OnGameActionNewHighScore";

    public OnGameActionNewHighScore()
    {
        this.name = NAME;
    }
}
