/*
 * Reads the player's input from the keys of ActionKey and from touches. Steering comes from the
 * side keys; a vertical swipe of the first touch counts once per touch, up as a jump and down as a
 * sweep, and is kept for the whole frame so every reader sees it. listenInput turns input off.
 */
using UnityEngine;

public static class InputManager
{
	/// <summary>
	/// Fraction of the screen height a touch must travel up or down to count as a swipe.
	/// </summary>
	private const float SWIPE_MIN = 0.05f;

	public static bool listenInput = true;

	private static Vector2 touchStart;
	private static bool swipeUsed;
	private static int swipeFrame = -1;
	private static int swipe;

	/// <summary>
	/// The steering factor with the sign of the device tilt that MovementHelper negates: a left key
	/// gives +0.2 and a right key -0.2, the same step its keyboard path uses.
	/// </summary>
	public static float GetDirection()
	{
		float dir = 0f;
		if (Input.GetKey(ActionKey.MOVE_LEFT) || Input.GetKey(ActionKey.MOVE_LEFT_2))
		{
			dir += 0.2f;
		}
		if (Input.GetKey(ActionKey.MOVE_RIGHT) || Input.GetKey(ActionKey.MOVE_RIGHT_2))
		{
			dir -= 0.2f;
		}
		return dir;
	}

	public static bool GetJumpDown()
	{
		return Input.GetKeyDown(ActionKey.JUMP) || Input.GetKeyDown(ActionKey.JUMP2) ||
		       Input.GetKeyDown(ActionKey.JUMP3) || GetSwipe() > 0;
	}

	public static bool CheckSweepCondition()
	{
		return Input.GetKeyDown(ActionKey.DUCK) || Input.GetKeyDown(ActionKey.DUCK2) || GetSwipe() < 0;
	}

	/// <summary>
	/// +1 for a swipe up this frame, -1 for a swipe down, 0 otherwise.
	/// </summary>
	private static int GetSwipe()
	{
		if (swipeFrame == Time.frameCount)
		{
			return swipe;
		}
		swipeFrame = Time.frameCount;
		swipe = 0;

		if (Input.touchCount == 0)
		{
			return swipe;
		}

		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Began)
		{
			touchStart = touch.position;
			swipeUsed = false;
		}
		else if (!swipeUsed)
		{
			float dy = touch.position.y - touchStart.y;
			if (Mathf.Abs(dy) >= Screen.height * SWIPE_MIN)
			{
				swipeUsed = true;
				swipe = dy > 0f ? 1 : -1;
			}
		}
		return swipe;
	}
}
