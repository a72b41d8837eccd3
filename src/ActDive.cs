/*
 * Launches the character into a dive. Entry lifts the body 1.1 units, shrinks the controller to a
 * 0.7 height centred on the origin and starts respawn particles. Each frame then moves it in a
 * rising phase for diveTime seconds, followed by a falling phase. The controller's height and
 * centre are saved on entry and put back on exit.
 */
using UnityEngine;

public class ActDive : IAction
{
    private float accumTime = 0.0f;
    private float accumTimeJump = 0.0f;
    private CharacterProperties props;
    private float charCtrlHeight;
    private Vector3 charCtrlCenter;
    private float diveTime;

    public ActDive(GameObject player) : base(player)
    {
        this.stateName = ActionCode.DIVE;
        props = CharHelper.GetProps();
    }

    public override bool CanGetIn()
    {
        return true;
    }

    public override void GetIn(params object[] list)
    {
        accumTimeJump = 0.0f;
        CharAnimManager.Dive();

        SoundManager.PlaySound((int)SndId.SND_ACCELERATOR);
        sm.IsGoingUp = true;
        
        MovementHelper.ResetMoveVars();

        // Saved before shrinking, because GetOut restores from these fields.
        charCtrlHeight = cc.height;
        charCtrlCenter = cc.center;

        cc.height = 0.7f;
        cc.center = Vector3.zero;

        diveTime = props.CharacterPropsDynamic.GetDiveTime();

        sm.transform.position = new Vector3(sm.transform.position.x, sm.transform.position.y + 1.1f, sm.transform.position.z);
        CharHelper.GetEffects().EnableRespawnParticles();
    }

    public override void GetOut()
    {
        cc.height = charCtrlHeight;
        cc.center = charCtrlCenter;
        sm.IsGoingUp = false;
    }

    public override void Update(float dt)
    {
        // While paused, accumTimeJump does not advance, so a pause never shortens the rising
        // phase.
        if (Time.timeScale == 0.0f)
            return;

        bool noFloorMiddle = false;

        accumTimeJump += dt;
        // With a diveTime of 0.25 and 0.125 s frames, only the first frame rises. The second
        // reaches exactly 0.25, fails the strict less-than and falls.
        if (accumTimeJump < diveTime) 
        {
            noFloorMiddle = false;
            sm.IsGoingUp = true;
            MovementHelper.MoveCharacter(dt, noFloorMiddle, true, 0.0f, 2.0f, 2.0f, 0.4f);
        }
        else
        {
            sm.IsGoingUp = false;
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, 0.0f, 1.0f, 0.4f);
        }

        MovementHelper.CheckDeathByPosY();
    }

}
