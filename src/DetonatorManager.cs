/*
 * Creates one inactive explosion from explosion1Prefab at start and hands that same object to any
 * caller through the static GetDetonator.
 */
using UnityEngine;

public class DetonatorManager : MonoBehaviour
{
	public GameObject explosion1Prefab;

	GameObject explosion;

	static DetonatorManager instance;

	private void Awake()
	{
		instance= this;
	}
	// Use this for initialization
	void Start ()
	{
		explosion = Instantiate (explosion1Prefab) as GameObject;
		explosion.SetActive (false);
	}

	public static GameObject GetDetonator()
	{
		return instance.explosion;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
