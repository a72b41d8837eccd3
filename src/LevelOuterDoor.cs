/*
 * Marks an outer door and holds a reference to its frame object.
 */
using UnityEngine;

public class LevelOuterDoor : MonoBehaviour {

	public GameObject doorFrame;



} // LevelOuterDoor
