/*
 * Pulses the alpha of the Image on the same object, ramping it from zero up to MaxAlpha and back
 * down again without end.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowEffectUI : MonoBehaviour 
{
	Image glow;
	float timer = 0;
	Color color;
	public float GlowBlinkTimer = 1.0f;
	public float MaxAlpha = 0.75f;

	float factor = 1;
	
	void Awake()
	{
		glow = this.GetComponent<Image>();
		color = glow.color;
	}
	
	void Update () 
	{
		timer += factor * Time.deltaTime / GlowBlinkTimer;
		timer = Mathf.Clamp01(timer);

		// timer runs from 0 to 1 over GlowBlinkTimer seconds and then reverses, so with 1 second
		// and 0.75 the alpha peaks at 0.75 every 2 seconds.
		if ((factor > 0 && timer >= 1) || (factor < 0 && timer <= 0))
			factor *= -1;
		
		color.a = timer * MaxAlpha;
		glow.color = color;
	}
}
