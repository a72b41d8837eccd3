/*
 * A second jump from the air, allowed only while fewer than two jumps are counted. Entry clears
 * vertical direction and movement variables. The jump rises for 0.2 s of accumulated time and then
 * falls, checking for death by height.
 */
using UnityEngine;

public class ActDoubleJumping : IAction
{
    private float accumTimeJump = 0.0f;

    public ActDoubleJumping(GameObject player) : base(player)
    {
        this.stateName = ActionCode.DOUBLE_JUMP;
    }

    public override bool CanGetIn()
    {
        return sm.ConsecutiveJumpCounter < CharacterProperties.SUCCESIVE_JUMP_COUNT;
    }

    public override void GetIn(params object[] list)
    {
        sm.IsGoingUp = true;

        accumTimeJump = 0.0f;
        CharAnimManager.DoubleJump();

        SoundManager.PlaySound((int)SndId.SND_DOUBLE_JUMP);

        sm.MoveDirection = new Vector3(sm.MoveDirection.x, 0.0f, sm.MoveDirection.z);

        MovementHelper.ResetMoveVars();
    }

    public override void GetOut()
    {
        sm.IsGoingUp = false;
    }

    public override void Update(float dt)
    {
        accumTimeJump += dt;
        // Rising passes 2.65 where the fall passes 0.0. IsGoingUp is cleared on the first falling
        // frame and again by GetOut.
        if (accumTimeJump < CharacterProperties.DOUBLE_JUMP_TIME)
        {
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, CharacterProperties.DOUBLE_JUMP_FORCE, 1.0f, 0.4f);
        }
        else
        {
            sm.IsGoingUp = false;
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, 0.0f, 1.0f, 0.4f);
            MovementHelper.CheckDeathByPosY();
        }
    }
}
