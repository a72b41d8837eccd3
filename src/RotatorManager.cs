/*
 * Rotates the object like the pickup rotator, but only after startDelay seconds have counted down.
 * The last rotating instance to update writes its rotation to the static angle.
 */
using UnityEngine;

public class RotatorManager : MonoBehaviour
{
	public int speedRotation = 100;

	public float startDelay;

	public DirectionForceHelper.DirectionForce rotationDirection;

	private Transform transf;

	private Vector3 rotationDirectionVector3;

	private float accumtime;

	private float timeToStart;

	public static Quaternion angle;

	private void Start()
	{
		this.timeToStart = this.startDelay;
		this.transf = base.transform;
		this.rotationDirectionVector3 = DirectionForceHelper.GetDirectionForceVector(this.rotationDirection);
	}

	private void Update()
	{
		// A delay of 0 or less starts rotation on the first frame.
		if (this.timeToStart > 0f)
		{
			this.timeToStart -= Time.deltaTime;
		}
		else
		{
			this.transf.Rotate(this.rotationDirectionVector3, Time.deltaTime * this.speedRotation);
			RotatorManager.angle = this.transf.rotation;
		}
	}
}
