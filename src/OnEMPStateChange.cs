/*
 * Game event carrying the boolean state passed in, named OnEMPStateChange.
 */
using UnityEngine;

public class OnEMPStateChange : GameEvent
{
    public const string NAME = "OnEMPStateChange";
    public bool state = false;

    public OnEMPStateChange(bool state)
    {
        this.name = NAME;
        this.state = state;
    }
} 
