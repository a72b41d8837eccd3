/*
 * Keeps one particle pool per effect prefab, keyed by the prefab's GameObject name, and hands out
 * pooled effects by that name. The positioned overloads fetch through the name lookup and then
 * place the effect in world space or, through Camera.main, by screen position.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectsFactory : MonoBehaviorSingleton<EffectsFactory> {
    /// <summary>
    /// all effects prefabs available
    /// </summary>
    public PoolableParticles[] prefabs;

    /// <summary>
    /// quick map to acess an effect.
    /// </summary>
    private Dictionary<string, ExtendablePool<PoolableParticles>> poolMap = new Dictionary<string, ExtendablePool<PoolableParticles>>();

    protected override void Initialize() {
        for (int i = 0; i < prefabs.Length; i++) {
            ExtendablePool<PoolableParticles> pool = new ExtendablePool<PoolableParticles>(1, prefabs[i], transform);
            pool.Initialize();

            // Prefabs sharing a name share a key, so the last one's pool replaces the earlier
            // ones.
            poolMap[prefabs[i].gameObject.name] = pool;
        }
    }
    /// <summary>
    /// return the effect with a given ID
    /// </summary>
    public PoolableParticles GetEffect(string effectID) {
        ExtendablePool<PoolableParticles> pool = null;
        PoolableParticles effect = null;
        // An unknown ID returns null rather than throwing.
        if (poolMap.TryGetValue(effectID, out pool)) {
            effect = pool.Retrieve();
        }

        return effect;
    }

    public PoolableParticles GetEffect(string effectID, Vector3 position, Quaternion rot) {
        PoolableParticles effect = GetEffect(effectID);

        if (effect == null) {
            Debug.LogError("GetEffect(): Effect not found: " + effectID);
            return null;
        }

        effect.transform.position = position;
        effect.transform.rotation = rot;

        return effect;
    }

    public PoolableParticles GetEffect(string effectID, Vector3 position, Vector3 targetPos, bool moveEffect = false) {
        PoolableParticles effect = GetEffect(effectID);
        if (effect == null) {
            Debug.LogError("GetEffect(): Effect not found: " + effectID);
            return null;
        }

        // The start point is converted to screen coordinates, while targetPos is passed to Move as
        // given.
        Vector3 localPosition = Camera.main.WorldToScreenPoint(position);

        // A moving effect also gets the world position and a reset rotation, while a static one is
        // only placed through SetPos.
        if (moveEffect) {
            effect.transform.position = position;
            effect.transform.rotation = Quaternion.identity;
            effect.Move(localPosition, targetPos);
        }
        else {
            effect.SetPos(localPosition);
        }


        return effect;
    }
}
