/*
 * A roll that lasts as long as the roll animation, whose length is read once at construction. Each
 * frame moves the character and, once more than that time has built up, switches back to running.
 */
using UnityEngine;

public class ActRoll : IAction
{
    private float accumTime = 0.0f;
    private float maxTime = 0.0f;

    public ActRoll(GameObject player) : base(player) 
    {
        this.stateName = ActionCode.ROLL;
        maxTime = CharAnimManager.GetRollLength();
    }

    public override bool CanGetIn()
    {
        return true;
    }

    public override void GetIn(params object[] list)
    {
        CharAnimManager.Roll();
        accumTime = 0.0f;

        // Picks one of two struggle sounds with equal odds.
        if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f)
            SoundManager.PlaySound<SndId>(SndId.SND_STRUGGLE1);
        else
            SoundManager.PlaySound<SndId>(SndId.SND_STRUGGLE3);
    }

    public override void GetOut()
    {
    }

    public override void Update(float dt)
    {
        MovementHelper.MoveCharacter(dt, true, !Character.isRunningIntro, 0.0f, 0.0f, 1.0f, 0.4f);

        accumTime += dt;

        if (accumTime > maxTime)
        {
            sm.SwitchTo(ActionCode.RUNNING);
            accumTime = 0.0f;
        }
    }
}
