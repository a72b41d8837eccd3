/*
 * Shows a debug on-screen button that sends the START_GAME stat through StatsTracker.
 */
using UnityEngine;

public class StatsTester : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    void OnGUI()
    {
        if (GUILayout.Button("Track Event 1"))
        {
            StatsTracker.Track(StatsVars.START_GAME);
        }
    }
}
