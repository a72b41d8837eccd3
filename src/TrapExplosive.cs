/*
 * Explosive trap that blows up, kills a close player and then sets off explosives around it after
 * a short delay. OnAwake caches the renderers, collider, rigidbody and a child particle system
 * used as smoke. OnInitialize restores them to the intact, sleeping state. Explode hides the
 * model, spawns fire, decal and sound and sets EXPLODED. OnUpdate then waits
 * CHAIN_EXPLOSION_TIMER, explodes neighbours and moves to EXPLODED_CHAIN, after which Explode
 * returns at once. Subclasses trigger it by setting EXPLODE or calling Explode.
 */
using UnityEngine;

public class TrapExplosive : ItemTrap 
{
	public GameObject explosionPrefab;
	/// <summary>
	/// Kill radius at the moment of explosion; subclasses also use it as their proximity trigger.
	/// </summary>
	public float explodeAtDistance = 2.0f;

	protected const float CHAIN_EXPLOSION_TIMER = 0.1f;
	protected const float CHAIN_RADIUS = 10.0f;
    /// <summary>
    /// This class only acts on EXPLODE, EXPLODED and EXPLODED_CHAIN; the other states belong to
    /// subclasses' own logic.
    /// </summary>
    protected enum State {SLEEP, ACTIVATING, FOLLOW, EXPLODE, EXPLODED, EXPLODED_CHAIN, DEACTIVATED};

    protected State state = State.SLEEP;
    /// <summary>
    /// Seconds counted within a state, shared with subclasses; OnInitialize sets it back to 0.
    /// </summary>
    protected float accumtime = 0;
    protected Renderer[] explosiveRenderers = null;
    protected Collider explosiveCollider = null;
    protected Rigidbody explosiveRigidbody = null;
    protected GameObject smoke = null;

    protected override void OnAwake()
	{
        // Every mesh renderer under the object is cached so the whole model can be hidden and
        // shown again.
        this.explosiveRenderers = this.GetComponentsInChildren<MeshRenderer>();
        this.explosiveCollider = this.GetComponent<Collider>();
        this.explosiveRigidbody = this.GetComponent<Rigidbody>();

        // The first child particle system counts as smoke: shown while intact, hidden by Explode.
        ParticleSystem ps = this.GetComponentInChildren<ParticleSystem>();
        if (ps != null)
        {
            this.smoke = ps.gameObject;
        }
	}

    protected override void OnInitialize()
    {
        // Returning to SLEEP lets a reused trap explode again; left at EXPLODED_CHAIN, every
        // Explode call would return.
        this.state = State.SLEEP;
        this.accumtime = 0;
        if (this.explosiveRenderers != null)
        {
            for (int i = 0; i < this.explosiveRenderers.Length; i++)
            {
                this.explosiveRenderers[i].enabled = true;
            }
        }

        if (this.explosiveCollider)
        {
            this.explosiveCollider.enabled = true;
        }

        if (this.explosiveRigidbody)
        {
            // The intact trap stays still until Explode hands the rigidbody to physics.
            this.explosiveRigidbody.isKinematic = true;
            this.explosiveRigidbody.Sleep();
        }

        // Enable smoke
        if (this.smoke != null)
        {
            this.smoke.SetActive(true);
        }
    }

	protected override void OnUpdate()
	{
        base.OnUpdate();

		switch(this.state)
		{
		    case State.EXPLODE:
                // Explode changes the state to EXPLODED, so this runs once per EXPLODE request.
                this.Explode();	
			    break;
		    case State.EXPLODED:
                // Explode adjacent barrels to this one
                this.accumtime += Time.deltaTime;
                // With a 0.1 s delay and 0.04 s frames, counting from 0 gives 0.04, 0.08, 0.12, so
                // neighbours blow on the third frame.
                if (this.accumtime > CHAIN_EXPLOSION_TIMER)
                {
                    // Every trap-layer collider within 10 units is a candidate; only objects with
                    // a TrapExplosive component are exploded.
                    Collider[] coll = Physics.OverlapSphere(this.transform.position, TrapExplosive.CHAIN_RADIUS, Layer.Traps);
                    if (coll != null)
                    {
                        for (int i = 0; i < coll.Length; i++)
                        {
                            // If it is not this barrel
                            if (coll[i].gameObject != this.transform.gameObject)
                            {
                                TrapExplosive barrel = coll[i].gameObject.GetComponent<TrapExplosive>();

                                // Explode
                                if (barrel != null)
                                {
                                    // A neighbour already at EXPLODED_CHAIN returns at once, so
                                    // two traps cannot keep setting each other off.
                                    barrel.Explode();
                                }
                            }
                        }
                    }

                    // Leaving EXPLODED makes the neighbour search run only once.
                    this.state = State.EXPLODED_CHAIN;
                }
			    break;
		    default:
			    break;
		}
	}

	/// <summary>
	/// Explode and show fire
	/// </summary>
    virtual public void Explode()
	{
		// A trap whose chain step has finished is spent and ignores further explosions.
		if (this.state == State.EXPLODED_CHAIN)
			return;
		
		this.state = State.EXPLODED;
		
		// Show fire
		if (this.explosionPrefab != null)
		{
			GameObject go = Instantiate(this.explosionPrefab, this.transform.position, Quaternion.identity);
			// Parenting keeps the fire attached to the trap once its rigidbody is released and
			// starts moving.
			go.transform.parent = this.transform;

            ParticleSystem ps = go.GetComponentInChildren<ParticleSystem>();
            if (ps != null)
            {
                ps.Play();
            }
		}
        if (this.explosiveRenderers != null)
        {
            for (int i = 0; i < this.explosiveRenderers.Length; i++)
            {
                this.explosiveRenderers[i].enabled = false;
            }
        }

        // Place decal
        this.placeExplosionDecal();

        if (this.explosiveCollider)
        {
            this.explosiveCollider.enabled = false;
        }

        // Play noise
        SoundManager.PlaySound<SndId>(SndId.SND_EXPLOSION);
        
		// If dist > explodeAtDistance then not dead
		if (Vector3.Distance(transform.position, CharHelper.GetPlayerTransform().position) <= this.explodeAtDistance)
		{
		    if (!PlayerAccount.Instance.GodModeOn)
            {
                // Explosions always throw the player BackUp with force 9000; per-trap settings are
                // not used here.
                this.KillPlayer(DirectionForceHelper.DirectionForce.BackUp, 9000.0f, DeathType.EXPLOSION);
            }
            else
            {
                // God mode replaces death with a bounce.
                CharHelper.GetCharStateMachine().SwitchTo(ActionCode.BOUNCE);   
            }
		}
		
        if (this.explosiveRigidbody)
        {
            this.explosiveRigidbody.isKinematic = false;
            this.explosiveRigidbody.WakeUp();
        }

        // Disable smoke
        if (this.smoke != null)
        {
            this.smoke.SetActive(false);
        }
	}

    /// <summary>
    /// Only objects on the traps layer whose ItemTrap has igniter set can trigger this trap; other
    /// contacts are ignored.
    /// </summary>
    override protected void OnTriggerEnterGeneral(Collider c)
    {
        GameObject go = c.gameObject;

        // Barrel is colliding with another barrel
        if (go.layer == Layer.TrapsNum)
        {
            ItemTrap item = go.GetComponent<ItemTrap>();

            // If object is an igniter
            if (item != null && item.igniter) 
            {
                this.Explode();
            }
        }
    }
    
	/// <summary>
	/// Places the fire proof over the worlds surface
	/// </summary>
    private void placeExplosionDecal()
    {
        // Raycast to surface of the floor
        RaycastHit hit;
        // The ray starts one unit above the trap, so a trap sitting on the floor still hits it.
        // The decal is then placed at the trap's x and z, 0.1 above the hit point.
        if (Physics.Raycast(this.transform.position + Vector3.up, Vector3.down, out hit, Mathf.Infinity,
            Layer.Floor | Layer.Platform))
        {
            GameObject prefab = Resources.Load("Decals/explosion_decal", typeof(GameObject)) as GameObject;
            GameObject decal = Instantiate(prefab);
            // Copying the prefab name drops the "(Clone)" suffix Unity adds to instances.
            decal.name = prefab.name;

            // Place decal properly
            decal.transform.position = new Vector3(this.transform.position.x, hit.point.y + 0.1f, this.transform.position.z);

            // Set the parent of the decal to the barrel
            decal.transform.parent = this.transform.parent;
        }
    }
}
