/*
 * Sets the player animator's parameters for each action: one trigger per action, and the run
 * speed that drives the run blend.
 */
using UnityEngine;

public static class CharAnimManager
{
	/// <summary>
	/// Length in seconds of the roll clip, which ActRoll lasts.
	/// </summary>
	private const float ROLL_LENGTH = 0.8f;

	public static readonly string[] TRIGGERS = new string[] {
		"jump", "doubleJump", "chickenFlap", "spinLeft", "spinRight", "dive", "dramaticJump",
		"roll", "sweep", "sweepOff", "climbEnd" };

	private static void Trigger(string name)
	{
		CharHelper.GetAnimator().SetTrigger(name);
	}

	public static void Run(float speed)
	{
		CharHelper.GetAnimator().SetFloat("speed", speed);
	}

	public static void Jump() { Trigger("jump"); }
	public static void DoubleJump() { Trigger("doubleJump"); }
	public static void ChickenFlap() { Trigger("chickenFlap"); }
	public static void SpinLeft() { Trigger("spinLeft"); }
	public static void SpinRight() { Trigger("spinRight"); }
	public static void Dive() { Trigger("dive"); }
	public static void DramaticJump() { Trigger("dramaticJump"); }
	public static void Roll() { Trigger("roll"); }
	public static void Sweep() { Trigger("sweep"); }
	public static void SweepOff() { Trigger("sweepOff"); }
	public static void ClimbEnd() { Trigger("climbEnd"); }

	public static float GetRollLength()
	{
		return ROLL_LENGTH;
	}
}
