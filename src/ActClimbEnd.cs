/*
 * Ends a climb: entering it clears the accumulated acceleration and hands straight over to the
 * double jump, and leaving it plays the climb-end animation.
 */
using UnityEngine;

public class ActClimbEnd : IAction
{
    public ActClimbEnd(GameObject player) : base(player)
    {
        this.stateName = ActionCode.CLIMB_END;
    }

    public override bool CanGetIn()
    {
        return !GameManager.Instance.IsPlayerDead;
    }

    public override void GetIn(params object[] list)
    {
        sm.AccumAccel = 0.0f;
        sm.SwitchTo(ActionCode.DOUBLE_JUMP);
    }

    public override void GetOut() 
    {
        CharAnimManager.ClimbEnd();
    }

    public override void Update(float dt)
    {
    }
}
