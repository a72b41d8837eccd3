/*
 * Loads character prefabs by name from Resources under Character/Prefabs and instantiates them.
 */
using System;
using UnityEngine;

public class CharacterFactory : MonoBehaviorSingleton<CharacterFactory>
{
	public const string DEFAULT_CHARACTER_NAME = "Jack";
	
	private const string CHARACTER_PREFAB_PATH = "Character/Prefabs";
	
	private GameObject GetPrefab(string characterName)
	{
		GameObject prefab = Resources.Load<GameObject>("Character/Prefabs/" + characterName);
		if (!prefab)
		{
			Debug.LogError("Character not found: " + characterName + ", " + "Character/Prefabs/" + characterName);
		}
		return prefab;
	}
	
	/// <summary>
	/// Returns the Character component of a new instance named like the prefab, without the clone
	/// suffix. Returns null, with an error logged, when no prefab has that name.
	/// </summary>
	public Character LoadCharacter(string characterName)
	{
		GameObject prefab = this.GetPrefab(characterName);
		if (prefab)
		{
			Character character = UnityEngine.Object.Instantiate(prefab).GetComponent<Character>();
			character.gameObject.name = prefab.name;
			return character;
		}
		return null;
	}
}
