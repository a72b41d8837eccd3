/*
 * An electric rail that kills the player on contact with a shock sound. It needs a kinematic,
 * sleeping rigidbody so its trigger reports contacts. OnAwake adds one when none exists, and
 * OnInitialize resets it each time the trap is initialised.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Rail : ItemTrap 
{
	public DirectionForceHelper.DirectionForce responseDirection = DirectionForceHelper.DirectionForce.Up;
	public float responseForce = 0.0f;

    protected override void OnAwake()
    {   
        base.OnAwake();

        // Rail adds a rigidbody for collision detection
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
        // Skipped once the player is dead, so further contacts neither replay the sound nor start
        // a second death.
        if (!GameManager.Instance.IsPlayerDead)
        {
            SoundManager.PlaySound<SndId>(SndId.SND_ELECTRIC_SHOCK);
            // The configured direction and force set how the player is thrown.
            this.KillPlayer(this.responseDirection, this.responseForce, DeathType.KILLING_SURFACE);
        }
	}
}
