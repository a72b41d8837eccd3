/*
 * Switches the avatar between animated and ragdoll. In ragdoll the bones' rigidbodies are freed
 * while the animator and the character controller are off; disabling it reverses that, and the
 * animator takes the bones back.
 */
using UnityEngine;

public class CharacterRagdoll : MonoBehaviour
{
	public void EnableRagdoll()
	{
		SetRagdoll(true);
	}

	public void DisableRagdoll()
	{
		SetRagdoll(false);
	}

	private void SetRagdoll(bool ragdoll)
	{
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		for (int i = 0; i < bodies.Length; i++)
		{
			bodies[i].isKinematic = !ragdoll;
		}

		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null)
		{
			animator.enabled = !ragdoll;
		}

		CharacterController controller = GetComponent<CharacterController>();
		if (controller != null)
		{
			controller.enabled = !ragdoll;
		}
	}
}
