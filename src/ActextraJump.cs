/*
 * An extra jump in the air, limited by MaxExtraJumps. Entry counts the jump, then each frame rises
 * for 0.14 s of accumulated time and falls after that, checking for death by height.
 */
using UnityEngine;

public class ActExtraJump : IAction
{
    private float accumTime = 0.0f;
    private float accumTimeJump = 0.0f;
    private CharacterProperties props;

    public ActExtraJump(GameObject player) : base(player)
    {
        this.stateName = ActionCode.EXTRA_JUMP;
        props = CharHelper.GetProps();
    }

    public override bool CanGetIn()
    {
        // With MaxExtraJumps 2, counter values 0, 1 and 2 pass.
        return sm.ConsecutiveJumpCounter <= props.CharacterPropsDynamic.MaxExtraJumps;
    }

    public override void GetIn(params object[] list)
    {
        sm.IsGoingUp = true;

        accumTimeJump = 0.0f;
        int maxJmp = CharHelper.GetProps().CharacterPropsDynamic.MaxExtraJumps;
        // The flap, sound and vertical reset happen only below the limit. At counter 2 with a
        // limit of 2, the state is entered silently and keeps its vertical direction, though the
        // counter still rises.
        if (sm.ConsecutiveJumpCounter < maxJmp)
        {
            CharAnimManager.ChickenFlap();

            SoundManager.PlaySound((int)SndId.SND_DOUBLE_JUMP);

            sm.MoveDirection = new Vector3(sm.MoveDirection.x, 0.0f, sm.MoveDirection.z);
        }

        sm.ConsecutiveJumpCounter++;

        MovementHelper.ResetMoveVars();
    }

    public override void GetOut()
    {
        sm.IsGoingUp = false;
    }

    public override void Update(float dt)
    {
        accumTimeJump += dt;
        if (accumTimeJump < CharacterProperties.EXTRA_JUMP_TIME)
        {
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, 2.65f, 1.0f, 0.4f);
        }
        else
        {
            sm.IsGoingUp = false;
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, 0.0f, 1.0f, 0.4f);
            MovementHelper.CheckDeathByPosY();
        }
    }
}
