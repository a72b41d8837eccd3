/*
 * Marks an outer wall piece with a visibility flag, true by default.
 */
using UnityEngine;

public class LevelOuterWall : MonoBehaviour {

	public bool visible = true;



} // LevelOuterWall
