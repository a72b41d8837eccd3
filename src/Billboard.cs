/*
 * Turns this object every frame to face the player's transform, and does nothing while no player
 * transform is found.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {

	public bool RotateJustY;

	void Update () {
		Transform trans = CharHelper.GetPlayerTransform ();
		if(trans != null)
		{
			if( RotateJustY )
			{
				// Only the vertical camera offset is kept, so the look target is the player's
				// position lowered by how far the camera sits above this object.
				Vector3 camOffset = Camera.main.transform.position - transform.position;
				camOffset.x = camOffset.z = 0;
				transform.LookAt(trans.position - camOffset);
			}
			else
			{
				transform.LookAt(trans.position);
			}
		}
	}
}
