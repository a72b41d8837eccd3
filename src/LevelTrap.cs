/*
 * Marks a trap with an isStatic flag, true by default.
 */
using UnityEngine;

public class LevelTrap : MonoBehaviour {

	public bool isStatic = true;

} // LevelTrap
