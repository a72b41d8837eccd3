/*
 * Holds the scene's named GameObject pools (coins, coin packs, gem containers, power-ups, scroll
 * list items). Each entry names a prefab and how many copies to make when the manager wakes; the
 * spare copies wait, inactive, under the manager.
 */
using UnityEngine;

public class PoolManager : MonoBehaviorSingleton<PoolManager>
{
	public Pool[] pools = new Pool[0];

	protected override void Initialize()
	{
		for (int i = 0; i < pools.Length; i++)
		{
			pools[i].Fill(transform);
		}
	}

	/// <summary>
	/// Returns null when no pool has that name.
	/// </summary>
	public Pool GetPool(string poolName)
	{
		for (int i = 0; i < pools.Length; i++)
		{
			if (pools[i].name == poolName)
			{
				return pools[i];
			}
		}
		return null;
	}
}
