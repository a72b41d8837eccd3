/*
 * Marks an outer floor piece with a visibility flag, true by default.
 */
using UnityEngine;

public class LevelOuterFloor : MonoBehaviour {

	public bool visible = true;



} // LevelOuterFloor
