/*
 * Spins a loading icon in steps of angle degrees, one step whenever ms of real time has built up,
 * so it keeps turning while timeScale is 0.
 */
using UnityEngine;

public class ProcessingCircle : MonoBehaviour {
    public float ms = 0.001f;
    public float angle = 30f;
    private float timer = 0.0f;
   
    RectTransform transf;
    
    float lastTimer;

    void Start()
    {
        transf = (RectTransform)transform;
    }

    void OnEnable()
    {
        lastTimer = Time.realtimeSinceStartup;
        timer = 0f;
    }

    void Update ()
    {
        float t = Time.realtimeSinceStartup;
        if(lastTimer == 0) {
            lastTimer = t;
        }
        float dt = t - lastTimer;
        lastTimer = t;
        timer += dt;
        
        // At most one step per frame; with the 0.001 s default it turns 30 degrees on nearly every
        // frame.
        if(timer >= ms)
        {
            transf.Rotate(Vector3.forward, -angle);
            timer -= ms;
        }
	}
}
