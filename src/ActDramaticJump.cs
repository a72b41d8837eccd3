/*
 * A scripted jump: it plays its animation and resets movement variables, then each frame moves
 * with the falling-phase arguments and checks for death by height. Exit changes nothing.
 */
using UnityEngine;

public class ActDramaticJump : IAction
{
    public ActDramaticJump(GameObject player) : base(player)
    {
        this.stateName = ActionCode.DRAMATIC_JUMP;
    }

    public override bool CanGetIn()
    {
        return true;
    }

    public override void GetIn(params object[] list)
    {
        CharAnimManager.DramaticJump();

        MovementHelper.ResetMoveVars();
    }

    public override void GetOut()
    {
    }

    public override void Update(float dt)
    {
        MovementHelper.MoveCharacter(dt, true, true, 0.0f, 0.0f, 1.0f, 0.4f);
        MovementHelper.CheckDeathByPosY();
    }

    private bool isNoFloorBottom()
    {
        return false;
    }
}
