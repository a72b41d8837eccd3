using UnityEngine;

public class RotoMine : TrapExplosive
{
    public float activateAtDistance = 30.0f;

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
                if (CharHelper.IsPlayerAvailable())
                {
                    if (Vector3.Distance(transform.position, CharHelper.GetPlayerTransform().position) < this.activateAtDistance) // If players enters the player detection range of the barrel
                    {
                        this.state = State.FOLLOW;
                    }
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
                    if (Vector3.Distance(transform.position, CharHelper.GetPlayerTransform().position) > activateAtDistance)
                    {
                        this.state = State.SLEEP;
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
