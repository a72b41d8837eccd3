using UnityEngine;

/// <summary>If something wants to know when poolable objects are retrieved or returned,
/// it should implement this interface</summary>
public interface PoolListener<T> where T : MonoBehaviour, PoolableObject<T>	// T is the type of the pool this object belongs to
{
	/// <summary>Called when any poolable object is retrieved from a pool</summary>
	void OnObjectRetrieved(PoolableObject<T> obj);

	/// <summary>Called when any poolable object is returned to a pool</summary>
	void OnObjectReturned(PoolableObject<T> obj);
}
