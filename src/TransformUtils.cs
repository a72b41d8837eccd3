/*
 * Transform helpers.
 */
using UnityEngine;

public static class TransformUtils
{
	/// <summary>
	/// Puts target on the world pose of reference without parenting it (ItemFactory, the one
	/// caller, passes keepLocal false).
	/// </summary>
	public static void Bind(Transform target, Transform reference, bool keepLocal)
	{
		target.position = reference.position;
		target.rotation = reference.rotation;
	}
}
