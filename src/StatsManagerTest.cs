/*
 * Draws one 300 by 300 pixel Log Event button through Unity's immediate-mode GUI.
 */
using UnityEngine;

public class StatsManagerTest : MonoBehaviour {
	
	void Start () {
	
	}
	
	void OnGUI () {
		if (GUILayout.Button ("Log Event", GUILayout.Width (300), GUILayout.Height (300))) {
						}
	}
}
