/*
 * Marks a roof piece with a visibility flag, true by default.
 */
using UnityEngine;

public class LevelRoof : MonoBehaviour {


	public bool visible = true;

} // LevelRoof
