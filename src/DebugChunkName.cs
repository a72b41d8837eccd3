/*
 * Switches its own object off as soon as it is enabled.
 */
using UnityEngine;

public class DebugChunkName : MonoBehaviour {

	void OnEnable ()
	{
        this.gameObject.SetActive(false);
	}

	void OnDisable ()
	{
		
	}

    void onPlayerChangedWagon(object sender, GameEvent e)
    {
        
    }

}
