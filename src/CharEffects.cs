/*
 * Manages the player's particle effects. Start instantiates the landing-impact, smoke and respawn
 * prefabs from Resources, parents them at the player's origin and leaves them inactive. Callers
 * then switch them on or off. The smoke is first stopped and only deactivated later, so its
 * particles can fade. Impact and smoke are disabled whenever the component is enabled.
 */
using System;
using UnityEngine;

public class CharEffects : MonoBehaviour
{
	private GameObject groundImpact;
	
	private ParticleSystem groundImpactPS;
	
	private GameObject smokePS;
	
	private ParticleSystem smokePSComp;

	private GameObject respawnPS;

	private ParticleSystem[] respawnPSComponents;

	private void Start ()
	{
		var impactPrefab = Resources.Load("Prefabs/JumpHardLand", typeof(GameObject)) as GameObject;
		this.groundImpact = UnityEngine.Object.Instantiate(impactPrefab);
		this.groundImpact.name = "JumpHardLand";
		this.groundImpact.transform.parent = base.transform;
		this.groundImpact.transform.localPosition = Vector3.zero;
		this.groundImpactPS = this.groundImpact.GetComponent<ParticleSystem>();
		this.groundImpact.SetActive(false);
		var smokePrefab = Resources.Load("Prefabs/SmokeSweepPS", typeof(GameObject)) as GameObject;
		this.smokePS = UnityEngine.Object.Instantiate(smokePrefab);
		this.smokePS.name = "SmokePS";
		this.smokePS.transform.parent = base.transform;
		this.smokePS.transform.localPosition = Vector3.zero;
		this.smokePS.SetActive(false);
		var respawnPrefab = Resources.Load("Prefabs/RespawnPS", typeof(GameObject)) as GameObject;
		this.respawnPS = UnityEngine.Object.Instantiate(respawnPrefab);
		this.respawnPS.name = "RespawnPS";
		this.respawnPS.transform.parent = base.transform;
		this.respawnPS.transform.localPosition = Vector3.zero;
		this.respawnPS.SetActive(false);
		// Includes inactive children, because the respawn root was deactivated just above.
		this.respawnPSComponents = this.respawnPS.GetComponentsInChildren<ParticleSystem>(true);
	}
	
	/// <summary>
	/// On first activation OnEnable runs before Start, so the effect fields are still null here and
	/// the null checks in DisableParticles matter.
	/// </summary>
	private void OnEnable()
	{
		this.DisableParticles();
	}
	
	private void Update ()
	{
		if (this.smokePS != null)
		{
			// Forces a fixed world rotation every frame, so the smoke keeps its orientation
			// however the player turns.
			this.smokePS.transform.rotation = Quaternion.Euler(0f, -180f, -90f);
		}
	}
	
	/// <summary>
	/// Respawn particles are left untouched here.
	/// </summary>
	public void DisableParticles ()
	{
		if (this.groundImpact != null)
		{
			this.groundImpact.SetActive(false);
		}
		if (this.smokePS != null)
		{
			this.smokePS.SetActive(false);
		}
	}
	
	public void EnableImpactGround ()
	{
		this.groundImpact.SetActive(true);
		this.groundImpactPS.Play();
	}

	public void EnableRespawnParticles()
	{
		if( this.respawnPS != null )
		{
			this.respawnPS.SetActive(true);
			
			// Each child system is started explicitly after the root is activated.
			for(int i = 0; i < respawnPSComponents.Length; ++i)
			{
				this.respawnPSComponents[i].Play();
			}
		}
	}
	
	public void EnableSmoke ()
	{
		if (this.smokePS != null)
		{
			this.smokePS.SetActive(true);
		}
	}
	
	public void DisableSmoke ()
	{
		if (this.smokePS != null)
		{
			this.smokePS.SetActive(false);
		}
	}
	
	/// <summary>
	/// Stops emission so the existing smoke fades, then deactivates the object after secs through
	/// Invoke; the ParticleSystem is looked up once and cached.
	/// </summary>
	public void DisableSmokeInSecs (float secs)
	{
		if (this.smokePS != null)
		{
			if (this.smokePSComp == null)
			{
				this.smokePSComp = this.smokePS.GetComponent<ParticleSystem>();
			}
			this.smokePSComp.Stop();
			base.Invoke("DisableSmoke", secs);
		}
	}
}
