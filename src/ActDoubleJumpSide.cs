/*
 * Jumps off a wall with a spin. Entry chooses the spin from the side of the last wall run, counts
 * a jump, and clears vertical movement, steering and player rotation; exit gives rotation back.
 * Each frame rises for 0.5 s of accumulated time. After that it falls, moving with a sideways
 * value of 0.1 whose sign follows the spin, and checks for death by height.
 */
using UnityEngine;

public class ActDoubleJumpSide : IAction
{
    enum State { NOT_CTRL, CTRL }

    private Quaternion targetRotation;
    private bool spinLeft = true;
    private float accumTimeJump = 0.0f;
    private CharacterProperties props;

    public ActDoubleJumpSide(GameObject player) : base(player)
    {
        this.stateName = ActionCode.DOUBLE_JUMP_SIDE;
        props = CharHelper.GetProps();
    }

    public override bool CanGetIn()
    {
        // This tests the wall-jump counter, while GetIn increments the ordinary jump counter. With
        // MaxExtraJumps 2, counter values 0 through 2 pass.
        return sm.ConsecutiveWallJumpCounter <= props.CharacterPropsDynamic.MaxExtraJumps;
    }

    public override void GetIn(params object[] list)
    {
        sm.IsGoingUp = true;

        accumTimeJump = 0.0f;

        MovementHelper.ResetMoveVars();

        // A wall on the left gives a right spin (spinLeft false), and the reverse.
        if (sm.LastWallRanIsLeft)
        {
            spinLeft = false;
            CharAnimManager.SpinLeft();
        }
        else
        {
            spinLeft = true;
            CharAnimManager.SpinRight();
        }
        
        sm.ConsecutiveJumpCounter++;

        SoundManager.PlaySound((int)SndId.SND_DOUBLE_JUMP);

        // Drops only the vertical component, so x and z carry into the jump.
        sm.MoveDirection = new Vector3(sm.MoveDirection.x, 0.0f, sm.MoveDirection.z);

        sm.SteerDirection = 0; 

        MovementHelper.RotatePlayer = false;
    }

    public override void GetOut()
    {
        sm.IsGoingUp = false;
        MovementHelper.RotatePlayer = true;
    }

    public override void Update(float dt)
    {
        bool noFloorBottom;

        accumTimeJump += dt;
        if (accumTimeJump < CharacterProperties.JUMP_SIDE_TIME)
        {
            noFloorBottom = false;
            if (!spinLeft)
            {
                MovementHelper.MoveCharacter(dt, true, noFloorBottom, 0.0f, CharacterProperties.JUMP_SIDE_FORCE, 1.0f, 0.4f);
            }
            else
            {
                MovementHelper.MoveCharacter(dt, true, noFloorBottom, 0.0f, CharacterProperties.JUMP_SIDE_FORCE, 1.0f, 0.4f);
            }
        }
        else
        {
            sm.IsGoingUp = false;
            noFloorBottom = true;
            if (!spinLeft)
            {
                // When not spinning left this passes +0.1; spinning left passes −0.1.
                MovementHelper.MoveCharacter(dt, true, noFloorBottom, 0.1f, 0.0f, 1.0f, 0.4f);
            }
            else
            {
                MovementHelper.MoveCharacter(dt, true, noFloorBottom, -0.1f, 0.0f, 1.0f, 0.4f);
            }
            MovementHelper.CheckDeathByPosY();
        }
    }
}
