using UnityEngine;

public class Barrel : MonoBehaviour
{
    public enum Mode
    {
        NORMAL,     // Need fire to explode
        TIMED,      // Explodes after some seconds
        TRIGGERED_MOVEMENT, // Rolls toward character at higher speed than character
    };

    public Mode mode = Mode.NORMAL;
    public float rollingSpeed = 10.0f;
    public bool isRolling = false;
    public GameObject explosion;

    private bool collide = false;
    private GameObject explosionInstance = null;
    private float accumTime = 0;
    private float accumTimeForExplosion = 0;
    public float explodeInTime = 0;
    public bool relocateOnPlayerRespawn = false;
}
