/*
 * Marks a platform: static, floor type and not breakable unless changed.
 */
using UnityEngine;

public class LevelPlatform : MonoBehaviour {

	public bool isStatic = true;
	public FloorType platformType = FloorType.FLOOR;

	public bool isBreakable = false;





} // LevelPlatform
