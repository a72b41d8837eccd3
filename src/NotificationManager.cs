/*
 * Shows a one-line pop-up that slides up from below the screen. The text then grows from scale 1
 * to 2 and back, stays for DefaultShowTime seconds, and slides back down before being hidden. Each
 * animated stage runs t = accumTime * IntroOutroSpeed from 0 to 1, so at speed 5 each stage takes
 * 0.2 s. Every stage change resets accumTime. Calling ShowNotification restarts the sequence, even
 * in the middle of an animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviorSingleton<NotificationManager>
{
    enum State
    {
        HIDDEN,
        INTRO1,
        INTRO2,
        INTRO3,
        SHOWING,
        OUTRO
    }

    public GameObject notifGO;
    public Text notifText;
    RectTransform notifTransf;
    State state;

    float accumTime;
    public float DefaultShowTime = 1.0f;
    public float IntroOutroSpeed = 5;

    Vector3 hiddenPos; 
    Vector3 showPos;
    // Use this for initialization
    void Start()
    {
        notifTransf = notifGO.GetComponent<RectTransform>();

        // These positions assume the parent's centre is the screen centre. With a screen height of
        // 1000 and a panel height of 100, the hidden y is -550 (just off screen) and the shown y
        // is -450 (bottom edge on the screen edge).
        hiddenPos = new Vector3( 0, ( Screen.height / 2f + notifTransf.rect.height / 2 ) * -1, 0 );
        showPos = new Vector3( 0, ( Screen.height / 2f - notifTransf.rect.height / 2 ) * -1, 0 );
        Hide();

    }

    // Update is called once per frame
    void Update()
    {
        // accumTime keeps growing while HIDDEN; ShowNotification resets it to 0.
        accumTime += Time.deltaTime;
        float t = accumTime * IntroOutroSpeed;
        switch ( state )
        {
       
            case State.INTRO1:
                float posY = Mathf.Lerp( hiddenPos.y, showPos.y, t );

                notifTransf.localPosition = new Vector3( 0, posY, 0 );

                if ( t >= 1 )
                {
                    // The exact end value is set at the end of the stage, because t usually passes
                    // 1 during the last frame.
                    notifGO.transform.localPosition = showPos;

                    accumTime = 0;
                    state = State.INTRO2;
                }

                break;

            case State.INTRO2:
                float scale = Mathf.Lerp( 1, 2, t );

                notifText.transform.localScale = Vector3.one * scale;

                if ( t >= 1 )
                {
                    notifText.transform.localScale = Vector3.one * 2;
                    accumTime = 0;
                    state = State.INTRO3;
                }

                break;

            case State.INTRO3:
                scale = Mathf.Lerp( 2, 1, t );

                notifText.transform.localScale = Vector3.one * scale;

                if ( t >= 1 )
                {
                    notifText.transform.localScale = Vector3.one;
                    accumTime = 0;
                    state = State.SHOWING;
                }
                break;

            case State.SHOWING:
                // This stage compares raw seconds rather than t, so IntroOutroSpeed does not
                // affect how long the text stays on screen.
                if ( accumTime >= DefaultShowTime )
                {
                    accumTime = 0;
                    state = State.OUTRO;
                }
                break;

            case State.OUTRO:

                posY = Mathf.Lerp( showPos.y, hiddenPos.y, t );

                notifTransf.localPosition = new Vector3( 0, posY, 0 );

                if ( t >= 1 )
                {
                    Hide();
                }

                break;
        }
    }

    public void Hide()
    {
        notifGO.SetActive( false );
        state = State.HIDDEN;
    }

    public void ShowNotification( string txt )
    {
        notifText.text = txt;
        notifTransf.localPosition = hiddenPos;
        notifGO.SetActive( true );
        state = State.INTRO1;
        accumTime = 0;
    }
}
