/*
 * Swaps a wall's material and passes material and flicker changes to its child decorations, which
 * are found once, inactive ones included.
 */
using UnityEngine;

public class LevelWall : MonoBehaviour {
	
	public bool visible = true;

	public bool isInner = false;


	private LevelWallDec[] decs = null;
	private MeshRenderer mr = null;


	public void ChangeMaterialToLvlMaterial(Material lvlMaterial){

		if(decs==null) decs = GetComponentsInChildren<LevelWallDec>(true);
		if(mr==null) mr = gameObject.GetComponent<MeshRenderer>();

		// Same material means no work, decorations included.
		if(mr.sharedMaterial != lvlMaterial){
			mr.sharedMaterial = lvlMaterial;
			
			for(int i=0; i<decs.Length ;i++){
				decs[i].ChangeMaterialToLvlMaterial(lvlMaterial);
			}
		}
	
	}

	public void SetFlickerLevel(float val){
		// Before the first material change decs is null, so nothing happens.
		if(decs!=null){
			for(int i=0; i<decs.Length ;i++){
				decs[i].SetFlickerLevel(val);
			}
		}
	}


}
