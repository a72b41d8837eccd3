/*
 * Forwards every OnGUI pass to the Reporter component that Awake fetched.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
	private	Reporter reporter;

    public ReporterGUI()
    {
    }

    void Awake() {
		reporter = gameObject.GetComponent<Reporter>();
	}
	
	void OnGUI(){
		reporter.OnGUIDraw();
	}
}
