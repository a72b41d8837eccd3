/*
 * Hidden trigger that records a checkpoint and dispatches OnPlayerCheckpoint once, the first time
 * the living player enters it.
 */
using UnityEngine;

public class CheckPointTrigger : MonoBehaviour {
	public bool reportYPosition = false;
	private bool collide = false;

	void Start() {
		renderer.enabled = false;
	}
	
	void OnTriggerEnter(Collider c) {
		if(!this.collide && CharHelper.IsColliderFromPlayer(c) && !GameManager.Instance.IsPlayerDead) {
			// Y is stored as 0 unless reportYPosition is set.
			CheckPointManager.CheckPoint (new Vector3(this.transform.position.x, (reportYPosition == true) ? this.transform.position.y : 0, this.transform.position.z));
			GameEventDispatcher.Dispatch(this, new OnPlayerCheckpoint());
			this.collide = true;
		}
	}
}
