/*
 * Alternates a wait of ShineDelayTimer seconds with a shine of ShineFXTimer seconds. During the
 * shine both curves are sampled at elapsed time divided by ShineFXTimer (0 to about 1). The
 * samples drive the shine texture offset and the shine strength.
 */
using UnityEngine;

public class PickupShineEffect : MonoBehaviour
{
	public AnimationCurve OffsetCurve;

	public AnimationCurve ShineCurve;

	public float ShineDelayTimer = 1f;

	public float ShineFXTimer = 1f;

	private Material material;

	private float timer;

	private bool shining;

	private void Awake()
	{
		// The shared material is edited, so every renderer using it shines in step.
		this.material = base.renderer.sharedMaterial;
	}

	private void Update()
	{
		if (this.shining)
		{
			this.timer += Time.deltaTime;
			float shineOffset = this.OffsetCurve.Evaluate(this.timer / this.ShineFXTimer);
			float shineValue = this.ShineCurve.Evaluate(this.timer / this.ShineFXTimer);
			if (this.material)
			{
				this.material.SetTextureOffset("_ShineTex", new Vector2(shineOffset, 0f));
				this.material.SetFloat("_ShineValue", shineValue);
			}
			if (this.timer >= this.ShineFXTimer)
			{
				this.shining = false;
				this.timer = 0f;
			}
		}
		else
		{
			this.timer += Time.deltaTime;
			if (this.timer >= this.ShineDelayTimer)
			{
				this.timer = 0f;
				this.shining = true;
			}
		}
	}
}
