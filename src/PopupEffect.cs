/*
 * After Delay seconds, sets the x and y local scale to one plus Curve evaluated on a timer that
 * reaches 1 over Timer seconds, restarting every ResetEverySec seconds.
 */
using UnityEngine;

public class PopupEffect : MonoBehaviour {

    public AnimationCurve Curve;

    public float Timer = 1;
    public float Delay = 1;
    public float ResetEverySec = 3;

    Vector3 scale = Vector3.zero;

    float timer;
    float delay;
    float reset;

	void Start () {
	
	}

    void OnEnable()
    {
        // The delay is reset only on enable, so it runs once per activation while Reset repeats
        // the pulse.
        delay = 0;
        Reset();
    }
    
    void Reset()
    {
        timer = 0;
        reset = 0;
        scale = Vector3.zero;
    }    

    void Update()
    {
        if (delay < Delay)
        {
            delay += Time.deltaTime;
            return;
        }

        // Zero turns off repeating, leaving the final curve value in place.
        if(ResetEverySec != 0)
        {
            reset+= Time.deltaTime;

            if(reset >= ResetEverySec)
            {
                Reset();
            }
        }

        if (timer < 1f)
        {
            // With Timer 2 each frame adds half its deltaTime, so the curve spans two seconds.
            timer += Time.deltaTime / Timer;
            timer = Mathf.Clamp01(timer);
            float curveorevol = Curve.Evaluate(timer);
            scale.x = scale.y = curveorevol;
            transform.localScale = Vector3.one + scale;
        }
    }
}
