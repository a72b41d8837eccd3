/*
 * Switches the character's state machine to super sprint when a collider enters this trigger,
 * unless the player is dead.
 */
using UnityEngine;

public class SuperSprintTrigger : ItemSpecial
{
	private void OnTriggerEnter(Collider other)
	{
		if (!GameManager.Instance.IsPlayerDead)
		{
			CharHelper.GetCharStateMachine().SwitchTo(ActionCode.SUPER_SPRINT);
		}
	}
}
