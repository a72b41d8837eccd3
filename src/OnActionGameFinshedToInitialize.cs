/*
 * Internal game event with only its name set and no data.
 */
using UnityEngine;

class OnActionGameFinshedToInitialize : GameEvent
{
    public const string NAME = "OnActionGameFinshedToInitialize";
    public OnActionGameFinshedToInitialize()
	{
		name = NAME;
	}
}
