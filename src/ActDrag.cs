/*
 * A slide along the ground. Entry plays the sweep animation, lowers the controller to 0.7 high,
 * levels rotation, and starts smoke and the sweep sound. Exit restores the 2.1-high collider,
 * fades the smoke over a second and stops the sound.
 */
using UnityEngine;
using System;

public class ActDrag : IAction
{
    private int sndDragId;
    private float dt;
    private DateTime dtDragOff = DateTime.MinValue;

    public ActDrag(GameObject player) : base(player) 
    {
        this.stateName = ActionCode.DRAGGING;
    }

    public override bool CanGetIn()
    {
        // Needs 500 ms of wall-clock time since the last exit. The first check passes because
        // dtDragOff starts at DateTime.MinValue.
        return (DateTime.Now - dtDragOff).TotalMilliseconds >= 500.0;
    }

    public override void GetIn(params object[] list)
    {
        CharAnimManager.Sweep();
        
        cc.height = 0.7f;
        cc.center = new Vector3(0.0f, 0.4f, 0.0f);
        sm.transform.localRotation = Quaternion.identity;

        CharHelper.GetEffects().EnableSmoke();

        sndDragId = SoundManager.PlaySound((int)SndId.SND_DRAG);
    }

    public override void GetOut()
    {
        cc.height = 2.1f;
        cc.center = new Vector3(0.0f, 1.1f, 0.0f);
        CharAnimManager.SweepOff();
        CharHelper.GetEffects().DisableSmokeInSecs(1.0f);

        SoundManager.StopSound(sndDragId);
        
        dtDragOff = DateTime.Now; 
    }

    public override void Update(float dt)
    {
        MovementHelper.MoveCharacter(dt, true, true, 0.0f, 0.0f, 1.0f, 0.4f);
    }
}
