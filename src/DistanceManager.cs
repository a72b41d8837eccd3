/*
 * Counts the metres the player runs forward (moves backward, respawns and the wagon pulling the
 * player back count nothing) and starts again from zero on every reset that is not a revive.
 * Distance adds the start metres of the current difficulty, from which the score counts, so a
 * harder difficulty starts further along the level.
 */
using UnityEngine;

public class DistanceManager : MonoBehaviour
{
	public static DistanceManager Instance { get; private set; }

	private float meters;
	private float lastZ;

	public int Distance
	{
		get
		{
			return (int)(ScoreManager.Instance.GetStartScoreByCurrentLevel() + meters);
		}
	}

	void Awake()
	{
		Instance = this;
		// Registered in Awake, before the level's listeners from Start, so a reset zeroes the
		// metres before they read Distance.
		GameEventDispatcher.AddListener("OnActionGameReset", OnActionGameReset);
	}

	void Update()
	{
		if (!CharHelper.IsPlayerAvailable())
		{
			return;
		}

		float z = CharHelper.GetPlayerTransform().position.z;
		if (z > lastZ)
		{
			meters += z - lastZ;
		}
		lastZ = z;
	}

	private void OnActionGameReset(object sender, GameEvent e)
	{
		if (!(e as OnActionGameReset).isRevive)
		{
			meters = 0f;
		}
		if (CharHelper.IsPlayerAvailable())
		{
			lastZ = CharHelper.GetPlayerTransform().position.z;
		}
	}
}
