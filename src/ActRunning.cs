/*
 * The default ground state. Entry clears steering, both jump counters and the last height, puts
 * the main camera into normal mode and starts the run animation. Each frame it moves, feeds the
 * returned value to the run animation and checks for death by height.
 */
using UnityEngine;

public class ActRunning : IAction
{
    private FredCamera fredCam;

    public ActRunning(GameObject player) : base(player)
    {
        this.stateName = ActionCode.RUNNING;
    }

    public override bool CanGetIn()
    {
        return true;
    }

    public override void GetIn(params object[] list)
    {
        sm.SteerDirection = 0;
        sm.ConsecutiveJumpCounter = 0;
        sm.ConsecutiveWallJumpCounter = 0;
        sm.ResetLastYPos();

        // The camera component is looked up once and cached; with no main camera, the mode switch
        // is skipped.
        if (fredCam == null && Camera.main != null)
        {
            fredCam = Camera.main.GetComponent<FredCamera>();
        }

        if (fredCam != null)
        {
            fredCam.SwitchMode(FredCamera.Mode.NORMAL);
        }

        CharAnimManager.Run(sm.MoveDirection.z);
        MovementHelper.ResetMoveVars();
    }

    public override void GetOut()
    {
    }

    public override void Update(float dt)
    {
        float sz = MovementHelper.MoveCharacter(dt, true, !Character.isRunningIntro, 0.0f, 0.0f, 1.0f, 0.4f);
        CharAnimManager.Run(sz);
        MovementHelper.CheckDeathByPosY();
    }
}
