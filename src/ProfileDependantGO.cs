/*
 * Deactivates this object on Start when Profile.LessThan reports it below minPerformance.
 */
using UnityEngine;

public class ProfileDependantGO : MonoBehaviour {

    public PerformanceScore minPerformance;

	void Start () {
	    if (Profile.LessThan(minPerformance)) {
            gameObject.SetActive(false);
        }
	}

}
