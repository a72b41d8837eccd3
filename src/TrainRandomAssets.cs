/*
 * Holds prefab lists set in the Inspector and hands out fresh instances of them: a random
 * connector, the bonus or tutorial chunk, or a random chunk from a numbered group. Each getter
 * clones the prefab and copies the prefab's name onto the clone, replacing Unity's "(Clone)" name,
 * so later code sees the prefab name. Group numbers 0 to 9 select group0 to group9, and 10 selects
 * groupP.
 */
using UnityEngine;

public class TrainRandomAssets : MonoBehaviour {

	public GameObject[] connectors;
	
	public GameObject[] group0;
	public GameObject[] group1;
	public GameObject[] group2;
	public GameObject[] group3;
	public GameObject[] group4;
	public GameObject[] group5;
	public GameObject[] group6;
	public GameObject[] group7;
	public GameObject[] group8;
	public GameObject[] group9;
	public GameObject[] groupP;
	
	public GameObject bonus;
	public GameObject tutorial;
		
	/// <summary>
	/// The connNum argument is not read. The choice is uniform over a connectors array that must be
	/// non-empty.
	/// </summary>
	public GameObject GetConnector(int connNum)
	{
        int i = Random.Range(0, connectors.Length);
		GameObject asset = Instantiate(connectors[i]);
        asset.name = connectors[i].name;
		return asset;
	}
	
	public GameObject GetGroupBonus()
	{
		GameObject asset = Instantiate(bonus);
        asset.name = bonus.name;
		return asset;
	}
	
	public GameObject GetGroupTutorial()
	{
		GameObject asset = Instantiate(tutorial);
        asset.name = tutorial.name;
		return asset;
	}
	
	/// <summary>
	/// The integer form of Random.Range excludes its maximum, so i is a valid index. For example, a
	/// group of 4 prefabs gives 0 to 3, while an empty group fails on indexing.
	/// </summary>
	public GameObject GetGroupChunk(int groupNum)
	{
		int i = 0;
		GameObject asset = null;
		
		switch (groupNum)
		{
			case 0:
				i = Random.Range(0, group0.Length);
				asset = Instantiate(group0[i]);
                asset.name = group0[i].name;
				break;
			
			case 1:
				i = Random.Range(0, group1.Length);
				asset = Instantiate(group1[i]);
                asset.name = group1[i].name;
				break;
			
			case 2:
				i = Random.Range(0, group2.Length);
				asset = Instantiate(group2[i]);
                asset.name = group2[i].name;
				break;
			
			case 3:
				i = Random.Range(0, group3.Length);
				asset = Instantiate(group3[i]);
                asset.name = group3[i].name;
				break;
			
			case 4:
				i = Random.Range(0, group4.Length);
				asset = Instantiate(group4[i]);
                asset.name = group4[i].name;
				break;
			
			case 5:
				i = Random.Range(0, group5.Length);
				asset = Instantiate(group5[i]);
                asset.name = group5[i].name;
				break;
			
			case 6:
				i = Random.Range(0, group6.Length);
				asset = Instantiate(group6[i]);
                asset.name = group6[i].name;
				break;
			
			case 7:
				i = Random.Range(0, group7.Length);
				asset = Instantiate(group7[i]);
                asset.name = group7[i].name;
				break;
			
			case 8:
				i = Random.Range(0, group8.Length);
				asset = Instantiate(group8[i]);
                asset.name = group8[i].name;
				break;
			
			case 9:
				i = Random.Range(0, group9.Length);
				asset = Instantiate(group9[i]);
                asset.name = group9[i].name;
				break;
			
			case 10:
				i = Random.Range(0, groupP.Length);
				asset = Instantiate(groupP[i]);
                asset.name = groupP[i].name;
				break;
		}
		
		// Reached only when groupNum is outside 0 to 10. In that case i is still 0 and the method
		// returns null.
		if (asset == null) {
			Debug.LogError(string.Format("Error. Cannot find: Group: {0} Idx: {1}", groupNum, i));
		}
		return asset;
	}
	
	/// <summary>
	/// Clones group0[9] without renaming it, so group0 needs at least ten entries.
	/// </summary>
	public GameObject GetConnectorTest()
	{
		GameObject asset = Instantiate(group0[9]);
		return asset;
	}
}
