/*
 * Lists on screen the distinct shared material names of child mesh renderers, gathered at start
 * and again on Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMaterialDebug : MonoBehaviour {
	
	List<string> matNames;


	// Use this for initialization
	void Start () {
		getMatNames();
	}
	
	void OnGUI(){

				for(int i=0; i<matNames.Count ; i++){
					GUILayout.Label(matNames[i]);
				}
				if(GUILayout.Button("Refresh")) getMatNames();
	} // OnGUI



	void getMatNames(){
				// Rebuilt from scratch, so Refresh drops stale names; renderers lacking a material
				// are logged, not listed.
				matNames = new List<string>();
				MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
			for(int i=0; i<mrs.Length; i++){

				if(mrs[i].sharedMaterial == null) {
					Debug.Log(string.Format("mrs[i].sharedMaterial is null"));
				}

				else if(!matNames.Contains(mrs[i].sharedMaterial.name)){
					matNames.Add(mrs[i].sharedMaterial.name);
				}
			}				
	} // getMatNames


} // LevelMaterialDebug
