/*
 * A component whose only method, Start, is empty; it holds no data.
 */
using UnityEngine;

public class LevelTileDarker : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
}
