/*
 * A ceiling piece that randomly shows none or one of its first two decoration objects and swaps
 * its renderer's shared material to the level's material.
 */
using UnityEngine;

public class LevelCeil : MonoBehaviour 
{
	public GameObject[] decoration;
	private MeshRenderer mr;
	
	public bool visible = true;
	
	public void SelectOneCeil()
	{
		// Integer Random.Range gives 0, 1 or 2 with equal odds; decoration needs at least two
		// entries.
		int randIndex = UnityEngine.Random.Range(0, 3);
		
		if (randIndex == 0)
		{
			this.decoration[0].SetActive(false);
			this.decoration[1].SetActive(false);
		}
		else if (randIndex == 1)
		{
			this.decoration[0].SetActive(true);
			this.decoration[1].SetActive(false);
		}
		else if (randIndex == 2)
		{
			this.decoration[0].SetActive(false);
			this.decoration[1].SetActive(true);
		}
	}
	
	public void ChangeMaterialToLvlMaterial(Material lvlMaterial)
	{
		// The renderer is looked up once and cached for later calls.
		if (mr == null)
		{
			
			mr = base.gameObject.GetComponent<MeshRenderer>();
		}
		// The material is only assigned when it differs from the current one.
		if (mr.sharedMaterial != lvlMaterial)
		{
			mr.sharedMaterial = lvlMaterial;
		}
	}
}
