/*
 * Turns a trap on by activating its own object and then every non-null object in its two lists.
 */
using UnityEngine;

class TrapActivator : MonoBehaviour {

	public GameObject[] gosToEnable;
	public GameObject[] gosToEnableRec;

	public void EnableTrap(){
		
		gameObject.SetActive(true);
		
		// Null arrays or entries are skipped.
		if(gosToEnable!=null){
			for(int i=0; i<gosToEnable.Length ;i++){
				if(gosToEnable[i] != null){
					gosToEnable[i].SetActive(true);
				}
			}
		}
		
		if(gosToEnableRec!=null){
			for(int i=0; i<gosToEnableRec.Length ;i++){
				if(gosToEnableRec[i] !=null){
					gosToEnableRec[i].SetActive(true);
				}
			}
		}
		
	}
}
