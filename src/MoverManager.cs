/*
 * Moves the object back and forth along a fixed direction from its starting position. The offset
 * rises at speed until it passes deltaMax, then falls until it drops below deltaMin.
 */
using UnityEngine;

public class MoverManager : MonoBehaviour
{
    public float speed;

    public float deltaMax;
    public float deltaMin;

    public DirectionForceHelper.DirectionForce moveDirection;

    Transform transf;
    Vector3 originalPosition;
    Vector3 direction;
    float delta = 0;
    bool isIncreasing = true;
    // Use this for initialization
    void Start()
    {
        transf = transform;
        direction = DirectionForceHelper.GetDirectionForceVector( moveDirection );
        originalPosition = transf.position;
    }

    // Update is called once per frame
    void Update()
    {

        if ( isIncreasing )
        {
            delta += Time.deltaTime * speed;
        }
        else
        {
            delta += -Time.deltaTime * speed;
        }

        // The position is always computed from the start point, so no error builds up over time.
        transf.position = originalPosition + direction * delta;

        check();
    }

    void check()
    {
        // The bounds are checked after the move, so the offset can overshoot by one frame's step,
        // for example 0.2 at speed 2 and a 0.1 s frame.
        if ( isIncreasing && deltaMax < delta )
        {
            isIncreasing = false;
        }
        else if ( deltaMin > delta )
        {
            isIncreasing = true;
        }
    }
}
