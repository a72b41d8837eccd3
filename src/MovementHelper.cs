/*
 * Steers the player and moves them forward, with all state held in static fields shared by every
 * caller. In the editor and on desktop or web players it reads keys and the horizontal axis;
 * elsewhere it reads InputManager's tilt direction, negated. MoveCharacter first refreshes
 * steering through SetTargetRotation, then ramps the speed up, applies scaled gravity and any side
 * force, moves the CharacterController and turns the player toward its velocity. ResetHelper
 * clears that state; without it, speed and steering history carry over into the next sequence of
 * calls. CheckDeathByPosY kills the player once they drop below a fixed height.
 */
using UnityEngine;

public class MovementHelper
{
	#region ACTION_VARS

	/// <summary>
	/// Difference between the current and previous tilt steering values, used as the yaw of
	/// targetRotation and returned by GetRotationAngle; it is zeroed when steering crosses from one
	/// side to the other.
	/// </summary>
	private static float rotAngleAccum;
	
	private static float prevSteerDir;
	
	/// <summary>
	/// Speed from the previous frame; each MoveCharacter call adds dt to it and clamps the result,
	/// so speed climbs by 1 per second up to maxSpeed.
	/// </summary>
	private static float prevSpeed;

	/// <summary>
	/// Displacement passed to CharacterController.Move each frame; its y keeps the accumulated fall
	/// from one frame to the next.
	/// </summary>
	private static Vector3 MoveDirection;
	
	private static float SteerDirection;

	/// <summary>
	/// Seconds since the last steering key was released; it sets how quickly the player's facing
	/// slerps toward the velocity.
	/// </summary>
	private static float accumTime;

	private static Quaternion targetRotation;
	public static bool RotatePlayer = true;

	public static void ResetHelper()
	{
		prevSpeed = 0;
		rotAngleAccum = 0;
		prevSteerDir = 0;
		MoveDirection = Vector3.zero;
		SteerDirection = 0;
		accumTime = 0;
		targetRotation =  Quaternion.identity;
	}
	#endregion

	/// <summary>
	/// True in the editor and on desktop or web players, where keys steer instead of device tilt.
	/// </summary>
	private static bool UsesKeyboardInput()
	{
		return Application.isEditor ||
		       Application.platform == RuntimePlatform.OSXEditor ||
		       Application.platform == RuntimePlatform.OSXPlayer ||
		       Application.platform == RuntimePlatform.OSXWebPlayer ||
		       Application.platform == RuntimePlatform.WindowsEditor ||
		       Application.platform == RuntimePlatform.WindowsPlayer ||
		       Application.platform == RuntimePlatform.WindowsWebPlayer;
	}

	/// <summary>
	/// Writes steering into the state machine, and writes accumTime and targetRotation through the
	/// ref parameters. Those parameter names hide the static fields of the same name, so on this
	/// path only rotAngleAccum and prevSteerDir change this class's state.
	/// </summary>
	public static void CheckMoveActions(CharStateMachine sm, 
	                                    ref float accumTime, ref Quaternion targetRotation)
	{ 
		if(InputManager.listenInput == false)
			return;

		if(GameManager.Instance.IsPlayerDead)
			return; 
		
		if( UsesKeyboardInput() )
		{
			if(Input.GetKeyUp(ActionKey.MOVE_LEFT) || 
			   Input.GetKeyUp(ActionKey.MOVE_RIGHT)||
			   Input.GetKeyUp(ActionKey.MOVE_LEFT_2) || 
			   Input.GetKeyUp(ActionKey.MOVE_RIGHT_2) )
			{
				accumTime = 0;
			}
			
			// Axis value plus a fixed 0.2 nudge for each held side key; for example, an axis of
			// 0.5 with right held gives 0.7, and holding left and right together cancels the
			// nudges.
			float dir = Input.GetAxis("Horizontal");
			
			dir += Input.GetKey(ActionKey.MOVE_LEFT) 
				|| Input.GetKey(ActionKey.MOVE_LEFT_2) ? -0.2f : 0;
			dir += Input.GetKey(ActionKey.MOVE_RIGHT)
				|| Input.GetKey(ActionKey.MOVE_RIGHT_2) ?  0.2f : 0;
			
			sm.SteerDirection = dir;
			
			// Keyboard yaw snaps to -45, 45 or 0 degrees by the sign of dir, keeping the current
			// pitch.
			if( dir < 0 )
			{
				targetRotation = 
					Quaternion.Euler(new Vector3(targetRotation.eulerAngles.x, -45, 0)); 
			}
			else if( dir > 0 )
			{
				targetRotation = 
					Quaternion.Euler(new Vector3(targetRotation.eulerAngles.x, 45, 0)); 
			}
			else
			{
				targetRotation = 
					Quaternion.Euler(new Vector3(targetRotation.eulerAngles.x, 0, 0)); 
			}
		}
		else
		{      
			sm.SteerDirection = (InputManager.GetDirection() * -1f);
			
			// For example, a previous value of 0.3 and a current value of 0.5 give 0.2 and a yaw
			// of -0.2 degrees; if the sign flipped, the accumulator is zeroed after the rotation
			// is built.
			rotAngleAccum = (sm.SteerDirection - prevSteerDir);
			targetRotation = Quaternion.Euler(new Vector3(0, -rotAngleAccum, 0)) ;
			
			if(prevSteerDir * sm.SteerDirection < 0)
				rotAngleAccum = 0;
			
			prevSteerDir = sm.SteerDirection;
		}
	}

	public static float GetRotationAngle()
	{
		return rotAngleAccum;
	}

	private static float GetSpeed(float dt)
	{
		float speed = 1.0f * dt + prevSpeed;
		speed = Mathf.Clamp(speed, 0.0f, 0.4f);
		
		prevSpeed = speed;
		
		return speed;
	}

	public static void ResetMoveVars()
	{
		MoveDirection = Vector3.zero;
	}

	/// <summary>
	/// Returns this frame's forward speed, or returns 0 without moving when input is off or the
	/// player is dead. Steering is read only when controlChar is true; otherwise the stored
	/// SteerDirection is used.
	/// </summary>
	public static float MoveCharacter(float dt, 
	                                  bool applyGravity = true, 
	                                  bool controlChar = true, 
	                                  float lateralForce = 0,
	                                  float jumpForce = 0,
	                                  float moveForwardForce = 1.0f,
	                                  float maxSpeed = 0.4f)
	{
		if(InputManager.listenInput == false)
			return 0.0f;
		
		if( GameManager.Instance.IsPlayerDead == true )
			return 0.0f;
		
		Transform playerT = CharHelper.GetPlayerTransform();
		
		CharacterController playerController = CharHelper.GetCharacterController();

		if (controlChar == true) 
		{
			SetTargetRotation ();		
		}

		// At 60 fps this adds about 0.0167 per frame and reaches the default 0.4 cap after 24
		// frames.
		float speed = 1.0f * dt + prevSpeed;
		speed = Mathf.Clamp(speed, 0.0f, maxSpeed);
		
		prevSpeed = speed;
		
		float gravity = 0;

		// Caps the carried fall at -1 per frame before gravity is added.
		if( MoveDirection.y < -1 )
		{
			MoveDirection.y = -1;
		}
		
		
		// Steering applies directly when the player is grounded or there is no side force; the
		// side force takes over only in the air.
		if( playerController.isGrounded || lateralForce == 0 )
		{
			if( applyGravity == true )
			{
				// Gravity builds on the previous y: with dt of 0.02 and gravity of -9.81, each
				// frame adds about -0.029, and jumpForce*dt pushes back up. When applyGravity is
				// false, y is reset to 0.
				gravity = MoveDirection.y + Physics.gravity.y * 0.15f * dt + jumpForce * dt;
			}
			
			MoveDirection = new Vector3( SteerDirection, gravity, speed * moveForwardForce);
		}
		else
		{
			
			// In the air with a side force, steering only adds or subtracts half the speed: at
			// speed 0.4, steering right with a lateral force of 1.6 gives 1.8.
			float aux = lateralForce;      
			
			if(SteerDirection > 0)
			{
				aux = speed * 0.5f + lateralForce;            
			}
			
			else if(SteerDirection < 0)
			{
				aux = speed * -0.5f + lateralForce;            
			}            
			
			if( applyGravity == true )
			{
				gravity = MoveDirection.y + Physics.gravity.y * 0.15f * dt + jumpForce * dt;
			}
			
			// Steering is consumed so that it does not persist into later frames unless it is read
			// again.
			SteerDirection = 0;
			
			MoveDirection = new Vector3(aux, gravity, speed * moveForwardForce);
		}
		
		playerController.Move( MoveDirection );
		
		accumTime += dt;
		
		// The facing changes only while the player moves sideways or forward, so a standstill or
		// purely backward motion leaves it alone.
		if ( playerController.velocity.x != 0 || playerController.velocity.z > 0 )
		{
			if(RotatePlayer)
			{			
				// For the first second after a key release the facing eases in with a slerp factor
				// of accumTime*2; after that it snaps straight to the velocity direction.
				if(accumTime < 1.0f)
				{
					playerT.localRotation = Quaternion.Slerp(playerT.localRotation, Quaternion.LookRotation( new Vector3(playerController.velocity.x, 0, playerController.velocity.z)), accumTime * 2);		 
				}else
				{
					playerT.localRotation = Quaternion.LookRotation( 
					new Vector3(playerController.velocity.x, 0, playerController.velocity.z));
				}
			}	
		}
		
		return speed;
	}

	/// <summary>
	/// Same input handling as CheckMoveActions, but it writes the static steering fields that
	/// MoveCharacter consumes.
	/// </summary>
	private static void SetTargetRotation ()
	{
		if( UsesKeyboardInput() )
		{
			if(Input.GetKeyUp(ActionKey.MOVE_LEFT) || 
			   Input.GetKeyUp(ActionKey.MOVE_RIGHT)||
			   Input.GetKeyUp(ActionKey.MOVE_LEFT_2) || 
			   Input.GetKeyUp(ActionKey.MOVE_RIGHT_2) )
			{
				accumTime = 0;
			}
			
			float dir = Input.GetAxis("Horizontal");
			
			dir += Input.GetKey(ActionKey.MOVE_LEFT) 
				|| Input.GetKey(ActionKey.MOVE_LEFT_2) ? -0.2f : 0;
			dir += Input.GetKey(ActionKey.MOVE_RIGHT)
				|| Input.GetKey(ActionKey.MOVE_RIGHT_2) ?  0.2f : 0;
			
			SteerDirection = dir;
			
			if( dir < 0 )
			{
				targetRotation = 
					Quaternion.Euler(new Vector3(targetRotation.eulerAngles.x, -45, 0)); 
			}
			else if( dir > 0 )
			{
				targetRotation = 
					Quaternion.Euler(new Vector3(targetRotation.eulerAngles.x, 45, 0)); 
			}
			else
			{
				targetRotation = 
					Quaternion.Euler(new Vector3(targetRotation.eulerAngles.x, 0, 0)); 
			}
		}
		else
		{      
			SteerDirection = (InputManager.GetDirection() * -1f);
			
			rotAngleAccum = (SteerDirection - prevSteerDir);
			targetRotation = Quaternion.Euler(new Vector3(0, -rotAngleAccum, 0)) ;
			
			if(prevSteerDir * SteerDirection < 0)
				rotAngleAccum = 0;
			
			prevSteerDir = SteerDirection;
		}

	}

	public static float GetSpeed()
	{
		return prevSpeed;
	}

	/// <summary>
	/// Falling below a y of -5 kills the player with a strong backward push and the fall death
	/// type.
	/// </summary>
	public static void CheckDeathByPosY()
	{
		Transform playerT = CharHelper.GetPlayerTransform();

		if (playerT.position.y < -5f) 
		{
			CharHelper.GetCharStateMachine().KillPlayer(Vector3.back, 50000f, DeathType.FALL);
		}
	}

}
