/*
 * Runs the intro in which the player character is tied to the rocket and breaks free. The original
 * transform is recorded in Start, and RestartIntro puts the character back there. While tied,
 * Update may play a struggle animation and sound on a random timer. Stop sets the release trigger
 * and stores a callback. OnRelease plays the break sounds, and OnEndRelease restarts the character
 * state machine, runs the callback and starts a one-second countdown. When that countdown ends,
 * Update hides the rocket.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour
{
    const float MIN_TIME = 2.0f;
    const float MAX_TIME = 5.0f;
    const int PROBABILTY = 30;

    private static IntroManager instance = null;
    public static IntroManager Instance
    {
        get
        {

            // Falls back to a scene search when Instance is read before Awake has set the field.
            if ( instance == null )
            {
                instance = GameObject.FindObjectOfType( typeof( IntroManager ) ) as IntroManager;
            }

            return instance;
        }
    }

    public GameObject Rocket;

    const float TIME_TO_DEACTIVATE_ROCKET = 1.0f;

    private float timer;
    private System.Action OnReleaseCallback;
    private Vector3 originalPos;
    private Quaternion originalRot;
    private Animator rocketAnimator;
    private float timeToDeactivateRocket;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
       rocketAnimator = Rocket.GetComponent<Animator>();
        // Start records these values once, so RestartIntro always returns the character to where
        // it stood at the first Start.
        originalPos = CharHelper.GetPlayer().transform.position;
        originalRot = CharHelper.GetPlayer().transform.rotation;

        GameEventDispatcher.Dispatch( this, new OnActionGameFinshedToInitialize() ); ;
    }

    public void RestartIntro()
    {
        ResetTimer();

        timeToDeactivateRocket = 0;

        Rocket.SetActive( true );

        CharHelper.GetAnimator().applyRootMotion = false;
        CharHelper.GetPlayer().transform.position = originalPos;
        CharHelper.GetPlayer().transform.rotation = originalRot;
        // Clears a release trigger that Stop may have left pending, so the character does not
        // break free again right after the reset.
        CharHelper.GetAnimator().ResetTrigger( "release" );
        rocketAnimator.SetBool( "break", false );
        CharHelper.GetAnimator().SetTrigger( "reset" );
        CharHelper.GetCharStateMachine().ResetChar();
        CharHelper.GetCharStateMachine().Stop();

    }

    public void Stop( System.Action callback )
    {
        OnReleaseCallback = callback;
        CharHelper.GetAnimator().applyRootMotion = true;
        CharHelper.GetAnimator().ResetTrigger( "reset" );
        CharHelper.GetAnimator().SetTrigger( "release" );
    }

    public void OnRelease()
    {
        // Once the rocket is hidden, OnRelease does nothing.
        if ( !Rocket.activeSelf )
        {
            return;
        }
        SoundManager.PlaySound( SndId.SND_STRUGGLE2 );
        rocketAnimator.SetBool( "break", true );
        SoundManager.PlaySound( SndId.SND_BREAK_ROPE );
        // Invoke looks these methods up by name, so renaming JumpSound or LandSound silently stops
        // the sounds.
        Invoke( "JumpSound", 1.5f );
        Invoke( "LandSound", 2f );
    }

    void JumpSound()
    {
        SoundManager.PlaySound( SndId.SND_STRUGGLE3 );
    }

    void LandSound()
    {
        SoundManager.PlaySound( SndId.SND_JUMP_LAND );
    }

    public void OnEndRelease()
    {
        CharHelper.GetCharStateMachine().Restart();
       
        if ( OnReleaseCallback != null )
        {
            OnReleaseCallback();
        }

        // Update counts this down and then deactivates the rocket.
        timeToDeactivateRocket = TIME_TO_DEACTIVATE_ROCKET;
    }

    private void ResetTimer()
    {
        // The next struggle check comes 2 to 5 seconds later.
        timer = Random.Range( MIN_TIME, MAX_TIME );
    }

    void Update()
    {
        if ( !Rocket.activeSelf )
        {
            return;
        }

		if(!CharHelper.GetPlayer())
		{
			return;
		}
		
		
        // While the rocket is counting down to deactivation, the struggle timer is paused.
        if ( timeToDeactivateRocket > 0 )
        {
            timeToDeactivateRocket -= Time.deltaTime;

            if ( timeToDeactivateRocket <= 0 )
            {
                Rocket.SetActive( false );
                timeToDeactivateRocket = 0;
            }
        }
        else if ( timer >= 0 )
        {
            timer -= Time.deltaTime;
            
            if ( timer <= 0 )
            {
                ResetTimer();

                // The integer Random.Range returns 0 to 99, and 31 of those values are <= 30, so
                // about 31% of timer expiries trigger a struggle.
                int prob = Random.Range( 0, 100 );
                if( prob <= PROBABILTY )
                {
                    CharHelper.GetAnimator().SetTrigger( "boundHard" );
                    // Picks either struggle sound with equal chance.
                    if ( Random.Range( 0f, 1f ) < 0.5f )
                    {
                        SoundManager.PlaySound( SndId.SND_STRUGGLE1 );
                    }
                    else
                    {
                        SoundManager.PlaySound( SndId.SND_STRUGGLE3 );
                    }
                   
                }
            }
        }
    }
}
