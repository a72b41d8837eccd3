/*
 * Game event carrying the TriggerType passed to its constructor.
 */
using UnityEngine;

public class OnActionGameTrigger : GameEvent
{
	public const string NAME = "OnActionGameTrigger";
	public TriggerType triggerType;
	
	public OnActionGameTrigger(TriggerType triggerType) {
		name = NAME;
		this.triggerType = triggerType;
	}
}
