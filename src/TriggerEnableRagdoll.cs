/*
 * Its trigger callback has an empty body, so entering colliders cause no effect.
 */
using UnityEngine;

public class TriggerEnableRagdoll : MonoBehaviour {

	void OnTriggerEnter(Collider c) {
	}
}
