/*
 * Transform helpers.
 */
using UnityEngine;

public static class TransformUtils
{
	/// <summary>
	/// Puts target on the pose of reference without parenting it: the world pose, or with
	/// keepLocal the local one.
	/// </summary>
	public static void Bind(Transform target, Transform reference, bool keepLocal)
	{
		if (keepLocal)
		{
			target.localPosition = reference.localPosition;
			target.localRotation = reference.localRotation;
		}
		else
		{
			target.position = reference.position;
			target.rotation = reference.rotation;
		}
	}
}
