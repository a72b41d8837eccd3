/*
 * Kills the character through the ragdoll. Entry announces PlayerDie and enables the ragdoll. The
 * first frame only advances the state. The second pushes the child rigidbody with the state
 * machine's killing vector plus a fixed torque. Once more than 3 s have built up,
 * PlayerDieOnImpact is sent, once. Exit turns the ragdoll off.
 */
using UnityEngine;

public class ActRagdoll : IAction
{
    private const float TIME_TO_SLEEP = 3.0f;

    enum State { ENTER_RAGDOLL, APPLY_FORCE, RAGDOLL}

    float accumTime = 0.0f;
    private State state = State.ENTER_RAGDOLL;

    public ActRagdoll(GameObject player) : base(player)
    {
        stateName = ActionCode.RAGDOLL;
    }

    public override bool CanGetIn()
    {
        return true;
    }

    public override void GetIn(params object[] list)
    {
        state = State.ENTER_RAGDOLL;

        GameEventDispatcher.Dispatch(this, new PlayerDie());

        CharHelper.GetRagdoll().EnableRagdoll();
    }

    public override void GetOut()
    {
        CharHelper.GetRagdoll().DisableRagdoll();
    }

    public override void Update(float dt)
    {
        switch(state)
        {
            case State.ENTER_RAGDOLL:

                // The timer is zeroed here rather than in GetIn, so each entry counts from its
                // first frame.
                accumTime = 0.0f;

                state = State.APPLY_FORCE;

                break;

            case State.APPLY_FORCE:

                CharStateMachine csm = CharHelper.GetCharStateMachine();
                // Takes the first BoxCollider among the children, whose object must carry a
                // Rigidbody.
                BoxCollider boxCol = csm.gameObject.GetComponentInChildren<BoxCollider>();
                Rigidbody rb = boxCol.gameObject.GetComponent<Rigidbody>();
                

                rb.AddForce(CharHelper.GetCharStateMachine().getKillingVectorResponse());
                rb.AddTorque(Vector3.left * 50000);
			
                state = State.RAGDOLL;

                break;

            default:
            break;
        }

        accumTime += dt;
        // With 0.02 s frames, the count passes 3.0 after about 150 frames.
        if(accumTime > TIME_TO_SLEEP && accumTime - dt <= TIME_TO_SLEEP)
            sleep ();
    }

    private void sleep()
    {
        GameEventDispatcher.Dispatch(this, new PlayerDieOnImpact());
    }
}
