using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class TrapKillingSurfaceMov : ItemTrap 
{
    public enum MoveBehaviour
    {
        FirstToRight,
        FirstToLeft,
        FirstRandom,
    }

    public DirectionForceHelper.DirectionForce responseDirection = DirectionForceHelper.DirectionForce.Up;
    public float responseForce = 0.0f;
    public float offset = 0.0f;
    public float deltaMov = 5.0f;
    public float speed = 0.2f;
    public MoveBehaviour moveBehaviour = MoveBehaviour.FirstRandom;
    private float accumTime = 0;
	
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

        if (this.rigidbody)
        {
            this.rigidbody.isKinematic = true;
            this.rigidbody.Sleep();
        }

        // Depending of move behaviour choose where starts moving
        if (this.moveBehaviour == MoveBehaviour.FirstToRight || (this.moveBehaviour == MoveBehaviour.FirstRandom && Random.Range(0,2) == 0))
        {
            this.accumTime = 0;            
        }
        else
        {
            // Since half of the cycle is to go to the right. (2 * PI * 0.5f) / 2 * PI = 0.5f;
            this.accumTime = 0.5f / this.speed;
        }
    }

	/// <summary>
	/// On trigger enter with the player's collider
	/// </summary>
	/// <param name="player">Player</param>
	/// <param name="playerCollider">Player's collider</param>
	override protected void OnTriggerEnterWithPlayer(Character player, Collider playerCollider)
	{
        if (!GameManager.Instance.IsPlayerDead)
        {
            SoundManager.PlaySound<SndId>(SndId.SND_LASER_HIT);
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

    /// <summary>
    /// Update movement timer
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

        this.accumTime += Time.deltaTime;

        float mov = Mathf.Sin(this.accumTime * this.speed * 2.0f * Mathf.PI);

        this.transform.position = new Vector3(mov * this.deltaMov + this.offset, this.transform.position.y, this.transform.position.z);
    }
}
