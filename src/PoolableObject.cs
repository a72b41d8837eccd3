using UnityEngine;

/// <summary>A poolable object is an object that can be added to a particular ExtendablePool.
/// Along with MonoBehavior, a poolable object must have a callback to be triggered when
/// the object is returned to the pool, and defines the type of pool it is returned to</summary>
public interface PoolableObject<T> where T : MonoBehaviour, PoolableObject<T>	// T is the type of the pool this object belongs to
{
	/// <summary>Called when the object is being retrieved from the pool</summary>
	/// <param name="pool">The object pool the object is being retrieved from</param>
	void OnRetrieve(ExtendablePool<T> pool);
	
	/// <summary>Called when the object is being returned to the pool</summary>
	void OnReturn();
}
