/*
 * Base for trap items. It sends each trigger contact either to a player handler or to a general
 * handler for subclasses, and KillPlayer turns a direction enum and force into the player's death.
 */
using UnityEngine;

public class ItemTrap : Item
{
    public bool igniter = false;
    public override ItemType ItemType
    {
        get
        {
            return ItemType.TRAP;
        }
    }

    public override int ItemLayer
    {
        get
        {
            return Layer.TrapsNum;
        }
    }

    protected void KillPlayer(DirectionForceHelper.DirectionForce responseDirection,
        float responseForce, DeathType deathType)
    {
        Vector3 dir = DirectionForceHelper.GetDirectionForceVector(responseDirection);

        // Explode the character
        CharHelper.GetCharStateMachine().KillPlayer(dir, responseForce, deathType);
    }

    public void OnTriggerEnter(Collider c)
    {
        // Player colliders go to OnTriggerEnterWithPlayer with the player character. Any other
        // contact, such as another trap, goes to OnTriggerEnterGeneral.
        if (CharHelper.IsColliderFromPlayer(c))
        {
            this.OnTriggerEnterWithPlayer(CharHelper.GetPlayerCharacter(), c);
        }
        else
        {
            this.OnTriggerEnterGeneral(c);
        }
    }

    protected virtual void OnTriggerEnterWithPlayer(Character player, Collider playerCollider)
    {
    }

    protected virtual void OnTriggerEnterGeneral(Collider c)
    {
    }
}
