/*
 * Drives a laser turret through OFF, TURNING_ON, SEEKING, STOP_SEEKING and TURNING_OFF states.
 * Once on, it checks once a second until the target is within 90 units, then aims at the point
 * where the laser currently hits a surface. From there it sweeps that aim point toward the target
 * each frame. Seeking stops when the player dies or the target's z passes the laser's z, and the
 * laser turns off a second later. OnEnable and OnDisable add and remove an EMP listener: an EMP
 * switching on shuts the laser after a second, and one switching off restarts it.
 */
using UnityEngine;

public class LaserUltra : MonoBehaviour 
{
	private enum State
	{
		OFF,
		TURNING_ON,
        SEEKING,
        STOP_SEEKING,
		TURNING_OFF
	}
	
	public GameObject weaponGO;
	public GameObject laserGO;
    public bool floorFlavor = true;

    public float seekSpeed = 1f;
    public bool lookForPlayer = true;
    public Transform targetT;

    private State state = State.OFF;
	private float accumTime = 0;
    private int sndId = -1;
    private Vector3 lookSeekPosition;

	private void Start()
	{
		// Start resolves the target between a turn-off and a turn-on, so the turn-on cycle begins
		// with the target known.
		TurnOff();
		
		if (lookForPlayer)
		{
			targetT = CharHelper.GetPlayerTransform();
		}
		
		TurnOn();
	}
	
	private void OnEnable()
	{
		GameEventDispatcher.AddListener("OnEMPStateChange", new OnGameEvent(this.OnEMPStateChangeEvent));
		
        TurnOn();
	}
	
	private void OnDisable()
	{
		GameEventDispatcher.RemoveListener("OnEMPStateChange", new OnGameEvent(this.OnEMPStateChangeEvent));
		
		TurnOff();
	}
	
	private void Update()
	{
		switch (this.state)
		{
			case State.OFF:
				break;
				
			case State.TURNING_ON:
				accumTime += Time.deltaTime;
				if (accumTime > 1f)
				{
					accumTime = 0;
                    // accumTime resets at every check, so range is tested once per second, not
                    // every frame; the aim point is 1 unit above the target's position.
                    if (targetT != null && Vector3.Distance(targetT.position + Vector3.up, transform.position) < 90f)
                    {
                        // find where it would be colliding with floor, walls or ceiling and look there
                        RaycastHit hit;
                        // The ray follows the laser's current up axis, so seeking begins from
                        // wherever the beam would land now.
                        if (Physics.Raycast(laserGO.transform.position, laserGO.transform.up, out hit, 1000f, Layer.Floor | Layer.LeftWall | Layer.RightWall | Layer.Ceil))
                        {
                            lookSeekPosition = hit.point;
                        }
                        else
                        {
                            lookSeekPosition = transform.position;
                        }

                        sndId = SoundManager.PlaySound<SndId>(SndId.SND_LASER_LOOP);

                        laserGO.SetActive(true);
                        weaponGO.transform.LookAt(lookSeekPosition);

                        state = State.SEEKING;
                    }
				}
				break;
                
            case State.SEEKING:
                // targetT is non-null here, because SEEKING is only entered after the null check
                // in TURNING_ON.
                Vector3 dir = (targetT.position + Vector3.up) - lookSeekPosition;
                dir.Normalize();

                // The aim point moves seekSpeed units per frame toward the target, not per second.
                lookSeekPosition += dir * seekSpeed;
                weaponGO.transform.LookAt(lookSeekPosition);

                if ((GameManager.Instance != null && GameManager.Instance.IsPlayerDead) 
                    || (targetT.position.z > laserGO.transform.position.z))
                {
                    accumTime = 0;
                    state = State.STOP_SEEKING;
                }
                break;

            case State.STOP_SEEKING:
				accumTime += Time.deltaTime;
                // accumTime was reset on entering this state, so the beam keeps its last aim for
                // one second before turning off.
                if (accumTime >= 1f)
                {
                    TurnOff();
                }
                break;
				
			// Entered only from the EMP event; the laser stays active for one second before
			// TurnOff hides it.
			case State.TURNING_OFF:
				accumTime += Time.deltaTime;
				if (accumTime >= 1f)
				{
					accumTime = 0;
					TurnOff();
				}
				break;
		}
	}
	
	public void TurnOn()
	{
		state = State.TURNING_ON;
        // Aim restarts from the turret's own position each time the laser is turned on.
        this.lookSeekPosition = transform.position;
	}

    public void Reset()
    {
        TurnOff();
    }
	
	public void TurnOff()
	{
		state = State.OFF;
		
        laserGO.SetActive(false);
	
        if (sndId != -1)
        {
            SoundManager.StopSound(sndId);
        }
	}
	
	private void OnEMPStateChangeEvent(System.Object sender, GameEvent e)
	{
        OnEMPStateChange ev = ((OnEMPStateChange)e);
        // A true state means an EMP has started; a false one means it ended, which restarts the
        // laser.
        if (ev.state)
        {	
			accumTime = 0;
			this.state = State.TURNING_OFF;
        }
		else
		{
			TurnOn();
		}
	}
}
