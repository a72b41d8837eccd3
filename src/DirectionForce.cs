/*
 * Converts a named axis direction, or the sum of two axes, into a Unity world-space Vector3.
 */
using UnityEngine;

public class DirectionForceHelper{
	/// <summary>
	/// The private constructor keeps the class from being instantiated; it holds only the enum and
	/// a static method.
	/// </summary>
	private DirectionForceHelper(){}
	
	public enum DirectionForce
	{
		/// <summary>
		/// None is 0, so a default-valued field maps to the zero vector; the other members count up
		/// in declared order, so reordering them changes any stored numbers.
		/// </summary>
		None = 0, Right, Left, Up, Down, Back, Forward,
		
		RightUp, RightDown, RightBack, RightForward, LeftUp,
		LeftDown, LeftBack, LeftForward, BackUp, BackDown,
		ForwardUp, ForwardDown
	}
	
	public static Vector3 GetDirectionForceVector( DirectionForce diForce )
	{
		// Starts at zero, so any value the switch doesn't list, such as a cast integer, also
		// returns zero.
		Vector3 force = Vector3.zero;
		
		switch( diForce )
		{
		case DirectionForce.None:
			force = Vector3.zero;
			break;            
		case DirectionForce.Left:
			force = Vector3.left;   
			break;
		case DirectionForce.Right:
			force = Vector3.right; 
			break;
		case DirectionForce.Down:
			force = Vector3.down;
			break;
		case DirectionForce.Up:
			force = Vector3.up;
			break;
		case DirectionForce.Back:
			force = Vector3.back;  
			break;
		case DirectionForce.Forward:
			force = Vector3.forward;
			break;
		// Diagonals add two unit vectors without normalizing, so their length is √2 ≈ 1.414; for
		// example, RightDown gives (1, -1, 0).
		case DirectionForce.RightDown:
			force = Vector3.down + Vector3.right;
			break;
		case DirectionForce.RightUp:
			force = Vector3.up + Vector3.right;
			break;
		// Back is -z and Forward is +z, so RightBack gives (1, 0, -1) and RightForward gives (1,
		// 0, 1).
		case DirectionForce.RightBack:
			force = Vector3.back + Vector3.right;
			break;
		case DirectionForce.RightForward:
			force = Vector3.forward + Vector3.right;
			break;
		case DirectionForce.LeftDown:
			force = Vector3.down + Vector3.left;
			break;
		case DirectionForce.LeftUp:
			force = Vector3.up + Vector3.left;
			break;
		case DirectionForce.LeftBack:
			force = Vector3.back + Vector3.left;
			break;
		case DirectionForce.LeftForward:
			force = Vector3.forward + Vector3.left;
			break;
		case DirectionForce.BackDown:
			force = Vector3.down + Vector3.back;
			break;
		case DirectionForce.BackUp:
			force = Vector3.up + Vector3.back;
			break;
		case DirectionForce.ForwardDown:
			force = Vector3.down + Vector3.forward;
			break;
		case DirectionForce.ForwardUp:
			force = Vector3.up + Vector3.forward;
			break;
		}
		
		return force;
	}
}
