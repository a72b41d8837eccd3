/*
 * Static key bindings for movement, jumping, ducking and sprinting. Most actions have a second
 * key, and callers read these reassignable fields instead of fixed KeyCodes.
 */
using UnityEngine;

public class ActionKey {
	public static KeyCode MOVE_LEFT	= KeyCode.LeftArrow;
	public static KeyCode MOVE_LEFT_2	= KeyCode.A;
	public static KeyCode MOVE_RIGHT = KeyCode.RightArrow;
	public static KeyCode MOVE_RIGHT_2	= KeyCode.D;
	public static KeyCode MOVE_UP = KeyCode.UpArrow;
	public static KeyCode MOVE_UP_2 = KeyCode.W;
	public static KeyCode MOVE_DOWN = KeyCode.DownArrow;
	public static KeyCode MOVE_DOWN_2 = KeyCode.S;
	
	public static KeyCode JUMP = KeyCode.Space;
	public static KeyCode JUMP2 = KeyCode.X;
	/// <summary>
	/// UpArrow is also MOVE_UP, so one press matches both.
	/// </summary>
	public static KeyCode JUMP3 = KeyCode.UpArrow;
	public static KeyCode DUCK = KeyCode.Z;
	public static KeyCode DUCK2 = KeyCode.DownArrow;
	public static KeyCode SUPER_SPRINT = KeyCode.LeftShift;
}
