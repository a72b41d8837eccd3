/*
 * Spins the object every frame about a local axis taken from the configured direction, at
 * speedRotation degrees per second. It also writes its rotation to a static field that all
 * instances share.
 */
using UnityEngine;

public class PickupRotatorManager : MonoBehaviour
{
	public int speedRotation = 100;

	public DirectionForceHelper.DirectionForce rotationDirection;

	private Vector3 rotationDirectionVector3;

	private Transform transf;

	public static Quaternion angle;

	private void Start()
	{
		this.transf = base.transform;
		this.rotationDirectionVector3 = DirectionForceHelper.GetDirectionForceVector(this.rotationDirection);
	}

	private void Update()
	{
		this.transf.Rotate(this.rotationDirectionVector3, Time.deltaTime * this.speedRotation);
		PickupRotatorManager.angle = this.transf.rotation;
	}
}
