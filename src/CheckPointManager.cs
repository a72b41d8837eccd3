/*
 * Keeps the last checkpoint the player crossed and puts the player back there on a revive. Any
 * other respawn starts the run again from the origin, where the level's first chunk begins, and
 * forgets the checkpoint.
 */
using UnityEngine;

public static class CheckPointManager
{
	private static Vector3 lastCheckPoint = Vector3.zero;

	public static void CheckPoint(Vector3 position)
	{
		lastCheckPoint = position;
	}

	public static void RespawnOnLastCheckPoint(bool isRevive = false)
	{
		if (!isRevive)
		{
			lastCheckPoint = Vector3.zero;
		}

		Transform playerT = CharHelper.GetPlayerTransform();
		playerT.position = lastCheckPoint;
		playerT.rotation = Quaternion.identity;
		MovementHelper.ResetHelper();
	}
}
