/*
 * Its three methods have empty bodies, so it does no work.
 */
using UnityEngine;

public class UnlockLevelManager : MonoBehaviour {
	
	void Awake()
	{
	}
	
	void OnFinishLevel(object sender, GameEvent evt)
	{
	}
	
	void OnDisable()
	{
	}
}
