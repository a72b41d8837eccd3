using UnityEngine;

public class BombSphere : TrapExplosive
{
    private const float ACTIVATING_ANIM_LEN = 0.2f;

    public float activateAtDistance = 20.0f;
    
    private Rigidbody rb = null;

    /// <summary>
    /// At waking up
    /// </summary>
    void Start()
    {
        this.rb = this.GetComponent<Rigidbody>();

        this.state = State.SLEEP;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        switch (this.state)
        {
            case State.SLEEP:
                // Detect player proximity
                if(CharHelper.IsPlayerAvailable())
                {
                    if (Vector3.Distance(transform.position, CharHelper.GetPlayerTransform().position) < this.activateAtDistance) // If players enters the player detection range of the barrel
                    {
                        this.accumtime = 0;

                        // Play activating animation
                        this.GetComponent<Animator>().SetTrigger("activate");

                        // Play noise
                        SoundManager.PlaySound(this.transform.position, (int) SndId.SND_BOMB_ACTIVATION);

                        this.state = State.ACTIVATING;
                    }
                }

                break;
            case State.ACTIVATING:
                // Wait activating animation len
                this.accumtime += Time.deltaTime;

                // Activating ended
                if (this.accumtime > ACTIVATING_ANIM_LEN)
                {
                    this.rb.isKinematic = false;

                    this.state = State.FOLLOW;
                }

                break;
            case State.FOLLOW:
                // Follow the player
                if (CharHelper.IsPlayerAvailable())
                {
                    // Get direction
                    Vector3 dir = CharHelper.GetPlayerTransform().position - transform.position;
                    dir.Normalize();

                    // Apply force to follow
                    this.rb.AddForce(dir * 50.0f);

                    // Comprabar si el jugador se ha alejado
                    if (Vector3.Distance(transform.position, CharHelper.GetPlayerTransform().position) > activateAtDistance
                        || CharHelper.GetPlayerTransform().position.z - 2.0f > transform.position.z) // The ball also is destroyed if the character passes over this
                    {
                        this.state = State.DEACTIVATED;
                    }
                    else if (Vector3.Distance(transform.position, CharHelper.GetPlayerTransform().position) < explodeAtDistance) // If players enters the player detection range
                    {
                        this.state = State.EXPLODE;
                    }
                }

                break;
        }
    }
}
