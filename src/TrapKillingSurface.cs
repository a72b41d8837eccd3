/*
 * A surface that kills the player on trigger contact, or bounces them in god mode. A laser-hit
 * sound plays unless the player is already dead. A kinematic, sleeping rigidbody, added in OnAwake
 * when missing, lets the trigger report contacts. Each OnInitialize moves the listed obstacle
 * colliders' objects onto the obstacle layer.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class TrapKillingSurface : ItemTrap
{
	public DirectionForceHelper.DirectionForce responseDirection = DirectionForceHelper.DirectionForce.Up;
	public float responseForce = 0.0f;
    public Collider[] obstacleColliders;

    protected override void OnAwake()
    {
        base.OnAwake();

        // The killing surface adds a rigidbody for collision detection
        if (!this.rigidbody)
        {
            Rigidbody rb = this.gameObject.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.Sleep();
        }
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        // The whole GameObject of each listed collider changes layer, not just the collider.
        for (int i = 0; i < obstacleColliders.Length; i++)
        {
            obstacleColliders[i].gameObject.layer = Layer.ObstacleNum;
        }
        
        if (this.rigidbody)
        {
            this.rigidbody.isKinematic = true;
            this.rigidbody.Sleep();
        }
    }

	/// <summary>
	/// On trigger enter with the player's collider
	/// </summary>
	/// <param name="player">Player</param>
	/// <param name="playerCollider">Player's collider</param>
	override protected void OnTriggerEnterWithPlayer(Character player, Collider playerCollider)
	{
        // Once the player is dead, further contacts play no sound and start no second death.
        if (!GameManager.Instance.IsPlayerDead)
        {
            SoundManager.PlaySound<SndId>(SndId.SND_LASER_HIT);
            // With god mode off, the configured direction and force throw the player; otherwise
            // the player only bounces.
            if (!PlayerAccount.Instance.GodModeOn)
            {
                this.KillPlayer(this.responseDirection, this.responseForce, DeathType.KILLING_SURFACE);
            }
            else
            {
                CharHelper.GetCharStateMachine().SwitchTo(ActionCode.BOUNCE);
            }
        }
	}
}
