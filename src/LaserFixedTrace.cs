/*
 * Sets the attached Animator's playback speed to animSpeed once, on Start.
 */
using UnityEngine;

public class LaserFixedTrace : MonoBehaviour 
{
	public float animSpeed = 1f;

	private void Start()
	{
		Animator anim = base.GetComponent<Animator>();
		anim.speed = animSpeed;
	}
}
