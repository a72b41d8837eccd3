/*
 * Marks a copy made by a Pool; Recycle deactivates it and gives it back to that pool.
 */
using UnityEngine;

public class PoolGameObject : MonoBehaviour
{
	internal Pool pool;

	public void Recycle()
	{
		pool.Return(this);
	}
}
