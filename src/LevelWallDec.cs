/*
 * Replaces one slot, levelMatIndex, of a renderer's shared materials and sets flicker on that
 * slot's material.
 */
using UnityEngine;

public class LevelWallDec : MonoBehaviour {

	public int levelMatIndex;
	
	MeshRenderer mr = null;

	public void ChangeMaterialToLvlMaterial(Material lvlMaterial){		

		if(mr==null) mr = gameObject.GetComponent<MeshRenderer>();

		// sharedMaterials returns a copy of the array, so the edited array must be assigned back.
		Material[] mats = mr.sharedMaterials;
		mats[levelMatIndex] = lvlMaterial;
		mr.sharedMaterials = mats;
	}
	
	public void SetFlickerLevel(float val){

		if(mr==null) mr = gameObject.GetComponent<MeshRenderer>();

		Material[] mats = mr.sharedMaterials;
		mats[levelMatIndex].SetFloat("Flicker Intensity", val);
		mr.sharedMaterials = mats;
	}

}
