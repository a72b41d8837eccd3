/*
 * Bounces the player off a wall: when a player bone enters, it caches the Player-tagged root and
 * flips the move direction's x while scaling y by 1.1.
 */
using UnityEngine;

public class TriggerWall : MonoBehaviour {

	private GameObject player;
	
	void OnTriggerEnter(Collider c) {
		if(c.gameObject.tag == "PlayerBone") {
			if(this.player == null) {
				this.player = getRoot(c.gameObject);
			}
			if(this.player == null) {
				return;
			}
			
			CharStateMachine fsm = this.player.GetComponent<CharStateMachine>();
			fsm.MoveDirection = new Vector3(-fsm.MoveDirection.x, fsm.MoveDirection.y*1.1f, fsm.MoveDirection.z);
		}
	}
	
	private GameObject getRoot(GameObject goBone) {
		Transform goCurrent = goBone.transform.parent;
		// Starts at the bone's parent and returns null when no ancestor is tagged Player.
		while(goCurrent != null && goCurrent.tag != "Player")  {
			goCurrent = goCurrent.transform.parent;
		}
		if(goCurrent != null) {
			return goCurrent.gameObject;
		} else {
			return null;
		}
	}
}
