/*
 * The basic jump from the ground. Entry counts a jump, marks the character as going up, and picks
 * the rising time and forward value from the previous state. Each frame it rises, then falls,
 * checking for death by height.
 */
using UnityEngine;

public class ActJumping : IAction
{
    private float accumTimeJump = 0.0f;
    private float moveFowardForce;
    private float jumpTime;

    public ActJumping(GameObject player) : base(player) 
    {
        this.stateName = ActionCode.JUMPING;
    }

    public override bool CanGetIn()
    {
        return true;
    }

    public override void GetIn(params object[] list)
    {
        accumTimeJump = 0.0f;
        CharAnimManager.Jump();

        SoundManager.PlaySound((int)SndId.SND_DOUBLE_JUMP);

        sm.ConsecutiveJumpCounter++;

        sm.IsGoingUp = true;

        MovementHelper.ResetMoveVars();

        ActionCode prevState = CharHelper.GetCharStateMachine().GetPrevActionState();

        // Jumping out of SUPER_SPRINT rises for 0.3 s with a forward value of 1.4; any other jump
        // rises for 0.25 s with 1.0.
        if (prevState == ActionCode.SUPER_SPRINT)
        {
            jumpTime = 0.3f;
            moveFowardForce = CharacterProperties.SUPERSPRINT_MOV_FWD_FORCE;
        }
        else
        {
            jumpTime = CharacterProperties.JUMP_TIME;
            moveFowardForce = CharacterProperties.RUNNING_MOV_FWD_FORCE;
        }
    }

    public override void GetOut()
    {
        sm.IsGoingUp = false;
    }

    public override void Update(float dt)
    {
        if (Time.timeScale == 0.0f)
            return;

        accumTimeJump += dt;
        if (accumTimeJump < jumpTime)
        {
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, CharacterProperties.JUMP_FORCE, moveFowardForce, 0.4f);
        }
        else
        {
            // IsGoingUp stays set for 0.2 s into the fall. With a jumpTime of 0.25, it clears once
            // more than 0.45 s has built up.
            if (accumTimeJump > jumpTime + 0.2f) // diff time
                sm.IsGoingUp = false;
            MovementHelper.MoveCharacter(dt, true, true, 0.0f, 0.0f, 1.0f, 0.4f);
        }

        MovementHelper.CheckDeathByPosY();
    }
}
