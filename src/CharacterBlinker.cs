/*
 * Makes the player flicker. Blink starts a timer during which every renderer found in Awake
 * toggles roughly every 0.05 s, and all of them are re-enabled when the time runs out. ResetBlink
 * stops the flicker at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBlinker : MonoBehaviour
{
	private List<Renderer> blinkObjs;

	private float timeToBlink;

	private float accumTimeBlinking;

	private float accumTime;

	private bool isBlinking;

	private ParticleSystem[] particles;
	private bool deactivateParticles;
	private float accumTimePartDeactivation;
	private Vector3[] speedAtStartOfDeactivation;

	public void Awake()
	{
		this.isBlinking = false;
		// Only renderers present and active at Awake take part in blinking.
		Renderer[] renderers = base.gameObject.GetComponentsInChildren<Renderer>();
		this.blinkObjs = new List<Renderer>(renderers.Length);
		for (int i = 0; i < renderers.Length; i++)
		{
			this.blinkObjs.Add(renderers[i]);
		}
	}

	public void Update ()
	{
		if (this.isBlinking)
		{
			this.accumTimeBlinking += Time.deltaTime;
			this.accumTime += Time.deltaTime;
			// With a 0.05 s period, one second of blinking gives roughly 20 toggles; the exact
			// count depends on frame rate.
			if (this.accumTime > 0.05f)
			{
				for (int i = 0; i < this.blinkObjs.Count; i++)
				{
					this.blinkObjs[i].enabled = !this.blinkObjs[i].enabled;
				}
				this.accumTime = 0f;
			}
			// Ends with every renderer enabled, whatever phase the toggling stopped on.
			if (this.accumTimeBlinking > this.timeToBlink)
			{
				this.isBlinking = false;
				for (int j = 0; j < this.blinkObjs.Count; j++)
				{
					this.blinkObjs[j].enabled = true;
				}
			}
		}
		if( deactivateParticles )
		{
			accumTimePartDeactivation += Time.deltaTime;
			
			if( accumTimePartDeactivation >= 1 )
			{
				deactivateParticles = false;
			}
		}
	}

	public void ResetBlink ()
	{
		for (int i = 0; i < this.blinkObjs.Count; i++)
		{
			this.blinkObjs[i].enabled = true;
		}
		CharHelper.GetRenderer().enabled = true;
		this.isBlinking = false;
	}
	
	/// <summary>
	/// Calling this again restarts the duration but keeps the current toggle phase.
	/// </summary>
	public void Blink (float time)
	{
		this.timeToBlink = time;
		this.isBlinking = true;
		this.accumTimeBlinking = 0f;
	}

	public bool IsBlinking()
	{
		return this.isBlinking;
	}
}
