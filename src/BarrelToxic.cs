/*
 * A toxic barrel that explodes on its own when the player comes near, and hides its lid when it
 * blows. Each frame, after the shared explosive update, a sleeping barrel within explodeAtDistance
 * of the player goes straight to EXPLODED through Explode.
 */
using UnityEngine;

public class BarrelToxic : TrapExplosive
{
    public GameObject lid;

    protected override void OnUpdate()
    {
        base.OnUpdate();
        
        // Barrel ticking
        if (CharHelper.IsPlayerAvailable())
        {
            switch (this.state)
            {
                case State.SLEEP:
                    if (Vector3.Distance(this.trans.position, CharHelper.GetPlayerTransform().position) < this.explodeAtDistance) // If players enters the player detection range of the barrel
                    {
                        // Setting EXPLODED here lets the base update run the chain delay on the
                        // following frames.
                        this.state = State.EXPLODED;
                        this.Explode();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Explode and show fire
    /// </summary>
    public override void Explode()
    {
        // Once the chain step has run, later calls (e.g. from neighbours) leave the lid alone as
        // well.
        if (this.state == State.EXPLODED_CHAIN)
            return;

        base.Explode();
        
        if (this.lid != null) 
        {
            this.lid.GetComponent<MeshRenderer>().enabled = false;
            this.lid.GetComponent<Collider>().enabled = false;
        }
    }
}
