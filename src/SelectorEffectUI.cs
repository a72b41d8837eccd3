/*
 * Pulses x and y scale between 1 and MaxScale along Curve over a looping one-second cycle. It is
 * timed with real time, so it keeps animating when the time scale is zero.
 */
using UnityEngine;

public class SelectorEffectUI : MonoBehaviour 
{
	public float MaxScale;
	public float Timer;
	public AnimationCurve Curve;

	private float timer;
	private float deltaTime;

	private float prevRealtimeSinceStartup;
	private float currentScale = 1.0f;

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnEnable()
	{
		// Resets the reference time on enable, so time spent disabled is not counted in the first
		// delta.
		prevRealtimeSinceStartup = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () 
	{
		deltaTime = Time.realtimeSinceStartup - prevRealtimeSinceStartup;
		prevRealtimeSinceStartup = Time.realtimeSinceStartup;

		timer += deltaTime;

		if( timer >= 1.0f) {
			// Subtracting one keeps timer in [0, 1) for normal frame times, e.g. 1.02 becomes
			// 0.02.
			timer--;	
		}

		float l_timeElapsed = Curve.Evaluate(timer);

		currentScale = Mathf.Lerp(1.0f, MaxScale, l_timeElapsed);
		transform.localScale = new Vector3(currentScale, currentScale, 1.0f);
	}
}
