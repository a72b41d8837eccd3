/*
 * The player's action state machine. It holds one instance of every Act* action, switches between
 * them (SwitchTo leaves the current one and enters the next when it CanGetIn), and runs the current
 * one each frame. Between frames it reads the jump and sweep input, lands air states back on the
 * ground, and times the slide out. It keeps the movement state the actions share and the kill
 * sequence: KillPlayer stores the push for the ragdoll and either announces a fall or switches to
 * the ragdoll, once until cleanKillingState.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharStateMachine : MonoBehaviour
{
	public Vector3 MoveDirection { get; set; }
	public float SteerDirection { get; set; }
	public bool IsGoingUp { get; set; }
	public int ConsecutiveJumpCounter { get; set; }
	public int ConsecutiveWallJumpCounter { get; set; }
	public float AccumAccel { get; set; }
	public bool LastWallRanIsLeft { get; set; }

	private Dictionary<ActionCode, IAction> actions;
	private ActionCode currentState = ActionCode.STOPPED;
	private ActionCode prevState = ActionCode.STOPPED;
	private CharacterController cc;
	private float stateTime;
	private float lastYPos;
	private bool killing;
	private Vector3 killingVector;

	void Awake()
	{
		cc = GetComponent<CharacterController>();
	}

	/// <summary>
	/// Built on first use, once every Awake of the player has run (the actions read its parts).
	/// </summary>
	private Dictionary<ActionCode, IAction> Actions
	{
		get
		{
			if (actions == null)
			{
				actions = new Dictionary<ActionCode, IAction>();
				IAction[] list = new IAction[] {
					new ActRunning(gameObject), new ActJumping(gameObject), new ActDoubleJumping(gameObject),
					new ActExtraJump(gameObject), new ActDoubleJumpSide(gameObject), new ActDrag(gameObject),
					new ActDive(gameObject), new ActRoll(gameObject), new ActDramaticJump(gameObject),
					new ActClimbEnd(gameObject), new ActRagdoll(gameObject) };
				for (int i = 0; i < list.Length; i++)
				{
					actions[list[i].GetState()] = list[i];
				}
			}
			return actions;
		}
	}

	/// <summary>
	/// STOPPED has no action: the machine then runs nothing. A code with no action here (as
	/// SUPER_SPRINT or BOUNCE) leaves the state as it is.
	/// </summary>
	public void SwitchTo(ActionCode code)
	{
		IAction next = null;
		if (code != ActionCode.STOPPED && (!Actions.TryGetValue(code, out next) || !next.CanGetIn()))
		{
			return;
		}

		IAction current;
		if (Actions.TryGetValue(currentState, out current))
		{
			current.GetOut();
		}

		prevState = currentState;
		currentState = code;
		stateTime = 0f;

		if (next != null)
		{
			CharChangeState evt = new CharChangeState();
			evt.CurrentState = next;
			GameEventDispatcher.Dispatch(this, evt);
			next.GetIn();
		}
	}

	public ActionCode GetPrevActionState()
	{
		return prevState;
	}

	void Update()
	{
		if (currentState == ActionCode.STOPPED || Time.timeScale == 0f)
		{
			return;
		}

		float dt = Time.deltaTime;
		stateTime += dt;

		CheckInput();

		Actions[currentState].Update(dt);

		if (transform.position.y > lastYPos)
		{
			lastYPos = transform.position.y;
		}

		if (IsInAir() && !IsGoingUp && cc.isGrounded)
		{
			// A landing from MIN_HEIGHT_TO_ROLL or more rolls; ActRoll then goes back to running.
			SwitchTo(lastYPos - transform.position.y >= CharacterProperties.MIN_HEIGHT_TO_ROLL ? ActionCode.ROLL : ActionCode.RUNNING);
		}
		else if (currentState == ActionCode.DRAGGING && CharHelper.GetProps().CharacterPropsDynamic.DragTimeOut(stateTime))
		{
			SwitchTo(ActionCode.RUNNING);
		}
	}

	private void CheckInput()
	{
		if (!InputManager.listenInput || GameManager.Instance.IsPlayerDead)
		{
			return;
		}

		if (InputManager.GetJumpDown())
		{
			switch (currentState)
			{
			case ActionCode.RUNNING:
			case ActionCode.DRAGGING:
			case ActionCode.ROLL:
				SwitchTo(ActionCode.JUMPING);
				break;
			case ActionCode.JUMPING:
				// The double jump is a skill; without it the second jump is an extra jump.
				SwitchTo(CharHelper.GetProps().CharacterPropsDynamic.DoubleJump ? ActionCode.DOUBLE_JUMP : ActionCode.EXTRA_JUMP);
				break;
			default:
				if (IsInAir())
				{
					SwitchTo(ActionCode.EXTRA_JUMP);
				}
				break;
			}
		}
		else if (InputManager.CheckSweepCondition())
		{
			if (currentState == ActionCode.RUNNING)
			{
				SwitchTo(ActionCode.DRAGGING);
			}
			else if (IsInAir() && CharHelper.GetProps().CharacterPropsDynamic.DiveLevel > 0)
			{
				SwitchTo(ActionCode.DIVE);
			}
		}
	}

	private bool IsInAir()
	{
		switch (currentState)
		{
		case ActionCode.JUMPING:
		case ActionCode.DOUBLE_JUMP:
		case ActionCode.EXTRA_JUMP:
		case ActionCode.DOUBLE_JUMP_SIDE:
		case ActionCode.DIVE:
		case ActionCode.DRAMATIC_JUMP:
			return true;
		}
		return false;
	}

	public void ResetLastYPos()
	{
		lastYPos = transform.position.y;
	}

	/// <summary>
	/// A fall only announces PlayerDieFalling (GameManager ends the run a moment later); any other
	/// death goes to the ragdoll, which ActRagdoll pushes with the vector kept here.
	/// </summary>
	public void KillPlayer(Vector3 dir, float force, DeathType deathType)
	{
		if (killing)
		{
			return;
		}
		killing = true;
		killingVector = dir * force;

		if (deathType == DeathType.FALL)
		{
			GameEventDispatcher.Dispatch(this, new PlayerDieFalling());
		}
		else
		{
			SwitchTo(ActionCode.RAGDOLL);
		}
	}

	public Vector3 getKillingVectorResponse()
	{
		return killingVector;
	}

	public void cleanKillingState()
	{
		killing = false;
		killingVector = Vector3.zero;
	}

	public void Stop()
	{
		SwitchTo(ActionCode.STOPPED);
	}

	public void Restart()
	{
		SwitchTo(ActionCode.RUNNING);
	}

	public void ResetChar()
	{
		MoveDirection = Vector3.zero;
		SteerDirection = 0f;
		IsGoingUp = false;
		ConsecutiveJumpCounter = 0;
		ConsecutiveWallJumpCounter = 0;
		AccumAccel = 0f;
		MovementHelper.ResetHelper();
		cleanKillingState();
	}

	/// <summary>
	/// The avatar was rebuilt: the actions are made anew for it and the current state is entered
	/// again, so its animator plays that state.
	/// </summary>
	public void ChangedAvatar()
	{
		ActionCode state = currentState;
		actions = null;
		currentState = ActionCode.STOPPED;
		SwitchTo(state);
	}
}
