/*
 * Holds movement tuning constants and, for each player, a CharacterPropsDynamic created in Awake
 * whose values follow the account's upgrades.
 */
using UnityEngine;

public class CharacterProperties : MonoBehaviour
{
	public const float GRAVITY_K = 0.15f;
	
	public const float MAX_ROT_ANGLE = 45f;
	
	public const float CHAR_ACCELERATION = 1f;
	
	public const float MIN_RUN_SPEED = 0.1f;
	
	public const float MAX_RUN_SPEED = 0.4f;
	
	public const float JUMP_FORCE = 2.5f;
	
	public const float DOUBLE_JUMP_FORCE = 2.65f;
	
	public const float JUMP_SIDE_FORCE = 1.6f;
	
	public const float JUMP_TIME = 0.25f;
	
	public const float DOUBLE_JUMP_TIME = 0.2f;
	
	public const float EXTRA_JUMP_TIME = 0.14f;
	
	public const float JUMP_SIDE_TIME = 0.5f;
	
	public const int SUCCESIVE_JUMP_COUNT = 2;
	
	public const float MIN_HEIGHT_TO_ROLL = 8f;
	
	public const float MIN_HEIGHT_TO_TRIP = 12f;
	
	public const float MIN_HEIGHT_TO_DIE = 30f;
	
	public const float NO_CTRL_TIME_ON_WALL_JUMP = 0.1f;
	
	public const float RUNNING_MOV_FWD_FORCE = 1f;
	
	public const float SUPERSPRINT_MOV_FWD_FORCE = 1.4f;
	
	/// <summary>
	/// Sweep duration grows by 0.5 s per level, from 0.5 at level 1 to 3 at level 6.
	/// </summary>
	public const float SWEEP_TIME_LVL_1 = 0.5f;
	
	public const float SWEEP_TIME_LVL_2 = 1f;
	
	public const float SWEEP_TIME_LVL_3 = 1.5f;
	
	public const float SWEEP_TIME_LVL_4 = 2f;
	
	public const float SWEEP_TIME_LVL_5 = 2.5f;
	
	public const float SWEEP_TIME_LVL_6 = 3f;

	public const float SWEEP_COOLDOWN = 0.5f;
	
	/// <summary>
	/// Public but hidden from the Inspector, so only scripts change it at runtime.
	/// </summary>
	[HideInInspector]
	public float RunningAcceleration = 20f;
	
	public float SuperSprintTime = 2f;
	
	/// <summary>
	/// Created in Awake, so reads before Awake get null.
	/// </summary>
	public CharacterPropsDynamic CharacterPropsDynamic { get; protected set; }
	
	public void Awake()
	{       
		CharacterPropsDynamic = new CharacterPropsDynamic();
	}
}
