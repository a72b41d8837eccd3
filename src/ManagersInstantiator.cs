/*
 * On Awake, instantiates each listed prefab unless an object with the prefab's name already
 * exists, and names each copy after its prefab so a later run finds it and skips it. Copies are
 * parented under this object unless they are also listed in prefabsToNotNest.
 */
using UnityEngine;

public class ManagersInstantiator : MonoBehaviour
{
	public GameObject[] prefabsToInstantiate;
	public GameObject[] prefabsToNotNest;

	public void Awake()
	{
		// With this transform at the origin, identity rotation and unit scale, nested copies
		// spawned at the origin also get zero local position and identity local rotation.
		this.transform.position = Vector3.zero;
		this.transform.rotation = Quaternion.identity;
		this.transform.localScale = Vector3.one;

		GameObject instance;

		for(int i=0; i<prefabsToInstantiate.Length; ++i)
		{
			GameObject prefab;
			prefab = prefabsToInstantiate[i];

			if(!GameObject.Find(prefab.name))
			{
				instance = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);

				if(System.Array.IndexOf(prefabsToNotNest, prefab) < 0)
				{
					instance.transform.parent = this.transform;
				}
			
				// Instantiate appends "(Clone)" to the name, so renaming is what lets
				// GameObject.Find(prefab.name) match this copy later.
				instance.name = prefab.name;
			}
		}
	}
}
