/*
 * Base for pooled level items. Awake caches renderers once, and the factory calls Initialize on
 * each retrieve to set the target, owning chunk, particles, layer, glow and material. OnReturn
 * undoes this through Deinitialize. While a target is set, Update places the item at the target
 * plus a stored offset and then runs the subclass hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item : MonoBehaviour, PoolableObject<Item>
{
	public string itemId;
    public ParticleSystem[] itemParticles;
    public bool dropGlow;
    public GameObject glow;


    // Internal
	protected Transform trans;
	/// <summary>
	/// When false, Update does not move the item to its target.
	/// </summary>
	public bool freezePositionToParent = true;
	protected Transform targetTransform;
	protected Vector3 freezePositionDelta;
	/// <summary>
	/// The chunk that retrieved the item; Recycle returns the item only when the caller passes this
	/// value or -1.
	/// </summary>
	public int chunkOwner;
	
	// Load mesh materials and update it to the ones used on current level
	public bool useLevelMaterial = true;
	private List<MeshRenderer> meshRenderers;

    //---------------------------------------------
    public virtual ItemType ItemType
	{
        get { return ItemType.NONE; }
	}

    //---------------------------------------------
    public virtual int ItemLayer
    {
        get { return 0; }
    }

	//---------------------------------------------
    public void Awake()
    {
		trans = transform;

		if(useLevelMaterial && meshRenderers == null) {
			MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
			if(meshes != null && meshes.Length > 0) {
				meshRenderers = new List<MeshRenderer>();
				for (int i = 0; i < meshes.Length; i++) {
					// Only renderers whose shared material is named exactly TrainA1_New are kept,
					// so other meshes never get the level material.
					if(meshes[i] != null && meshes[i].sharedMaterial != null && string.Compare(meshes[i].sharedMaterial.name, "TrainA1_New") == 0) {
						meshRenderers.Add(meshes[i]);
					}
				}
			}
		}

		OnAwake();
    }

	protected virtual void OnAwake()
	{}

	//---------------------------------------------
    public void OnRetrieve(ExtendablePool<Item> pool)
    {
	}
    
    //---------------------------------------------
    public void OnReturn()
    {
        Deinitialize();
	}

	//---------------------------------------------
	protected virtual void SetItemLayerRecursively()
	{
		Layer.SetLayerRecursive(gameObject, ItemLayer);
	}

    //---------------------------------------------
    public void Initialize(Transform targetTransform, int chunkOwner)
    {
		// Reset so that a reused item starts exactly on its target until an offset is recorded.
		freezePositionDelta = Vector3.zero;
        this.targetTransform = targetTransform;
        this.chunkOwner = chunkOwner;
        for (int i = 0; i < itemParticles.Length; ++i)
        {
            if (itemParticles[i] != null)
            {
                // Stop and Clear before Play restart any effects left over from the item's
                // previous use.
                itemParticles[i].Stop(true);
                itemParticles[i].Clear(true);
                itemParticles[i].Play(true);
            }
        }

		SetItemLayerRecursively();
        
        // With dropGlow set, the glow is left for DropGlow to show or hide.
        if(!dropGlow && glow != null)
        {
            glow.SetActive(false);
        }

        OnInitialize();
    }

	//---------------------------------------------
	protected virtual void OnInitialize()
	{
		ChangeMaterialsToLvlMaterial();
	}
	
	//---------------------------------------------
    public void Deinitialize()
    {
        targetTransform = null;
        for (int i = 0; i < itemParticles.Length; ++i)
        {
            if (itemParticles[i] != null)
            {
                itemParticles[i].Stop(true);
                itemParticles[i].Clear(true);
            }
        }

		OnDeinitialize();
	}

	//---------------------------------------------
	protected virtual void OnDeinitialize()
	{}

	//---------------------------------------------
	public void FreezePositionWithRespectToReference()
	{
		// Stores the item position minus the target position; Update then adds this to the
		// target's position each frame.
		freezePositionDelta = trans.position - targetTransform.position;
	}

	//---------------------------------------------
	public void Update()
	{
		if(freezePositionToParent && targetTransform)
		{
			trans.position = targetTransform.position + freezePositionDelta;
		}

		OnUpdate();
	}

	//---------------------------------------------
	protected virtual void OnUpdate()
	{}

    //---------------------------------------------
	public void InvokeDropGlow()
	{
        // Deferred with Invoke instead of called directly; GetItem calls this before binding the
        // item, so the raycast runs after the item has been bound.
        Invoke("DropGlow", 0f);
    }
    
    //---------------------------------------------
    public void DropGlow()
    {
        if (glow == null)
        {
            return;
        }
        
        RaycastHit hit;
        // Casts down up to 4608 units. On a hit the glow sits 0.05 above the ground and is
        // parented to the item; otherwise it is hidden.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 4608f))
        {
            glow.transform.position = new Vector3(glow.transform.position.x, (hit.point.y + 0.05f), glow.transform.position.z);
            glow.transform.parent = transform;
            glow.SetActive(true);
        }
        else
            glow.SetActive(false);
    }

	//---------------------------------------------
	public void Recycle(int calledFromChunk)
	{
		// Without a factory instance the item is not returned anywhere.
		if(MonoBehaviorSingleton<ItemFactory>.Instance)
		{
			MonoBehaviorSingleton<ItemFactory>.Instance.ReturnItem(this, calledFromChunk);
		}
	}
	
	//---------------------------------------------
	public void ForceRecycle()
	{
		// Passing -1 bypasses the owner-chunk check in ItemFactory.ReturnItem.
		Recycle(-1);
	}

	// LOAD GEOMETRIES DEPENDING ON LEVEL --------------------
	//---------------------------------------------
	private void ChangeMaterialsToLvlMaterial() {
		if (useLevelMaterial && meshRenderers != null && TrainRandomManager2.Instance != null) {
			Material rightMaterial = TrainRandomManager2.Instance.GetCurrentLevelMaterial();
			for (int i = 0; i < meshRenderers.Count; i++) {
				// Names are compared so that matching renderers are not reassigned; the list built
				// in Awake still holds swapped renderers, so later levels replace them again.
				if(string.Compare(meshRenderers[i].sharedMaterial.name, rightMaterial.name) != 0) {
					meshRenderers[i].sharedMaterial = rightMaterial;
				}
			}
		}
	}
}
/// <summary>
/// Breaks a crate on player contact: it spawns DestroyedObject at the crate's position and
/// rotation, plays the pickup sound and destroys the object instead of pooling it.
/// </summary>
public class ItemCrateHit : MonoBehaviour
{

    public GameObject DestroyedObject;
    
    //---------------------------------------------
    private void OnTriggerEnter(Collider other)
    {
        if (CharHelper.IsColliderFromPlayer(other))
            DestroyIt();
	}

    private void DestroyIt()
    {
        if(DestroyedObject)
        {
            Instantiate(DestroyedObject, transform.position, transform.rotation);
        }
        SoundManager.PlaySound(SndId.SND_PICKUP_CRATE);
        Destroy(gameObject);
    }

}
