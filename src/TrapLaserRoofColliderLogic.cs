using UnityEngine;

public class TrapLaserRoofColliderLogic : MonoBehaviour
{
    public DirectionForceHelper.DirectionForce responseDirection = DirectionForceHelper.DirectionForce.BackUp;
    public float responseForce = 9000.0f;

    void OnTriggerEnter(Collider other)
    {
        // Check if player collider
        if (CharHelper.IsColliderFromPlayer(other))
        {
            // This collider is the player his collider
            Vector3 dir = DirectionForceHelper.GetDirectionForceVector(responseDirection);

            // Explode the character
            CharHelper.GetCharStateMachine().KillPlayer(dir, responseForce, DeathType.KILLING_SURFACE);
        }
    }
}
