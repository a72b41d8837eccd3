/*
 * Sits on a level group whose direct children are variants of one another: RandomizeSet keeps one
 * of them, drawn at random, active and deactivates the rest, so the group only hands out the
 * chunks of that variant.
 */
using UnityEngine;

public class LevelRandomSet : MonoBehaviour
{
	public void RandomizeSet()
	{
		int keep = Random.Range(0, transform.childCount);
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(i == keep);
		}
	}
}
