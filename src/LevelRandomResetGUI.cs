/*
 * Draws a Reset button 200 wide that does nothing when pressed.
 */
using UnityEngine;

public class LevelRandomResetGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


	void OnGUI(){

		if(GUILayout.Button("Reset", GUILayout.Width(200f))){

		}
	}


}
