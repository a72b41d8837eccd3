// Stand-in for the Unity engine: enums (KeyCode, RuntimePlatform, NetworkReachability, CollisionFlags, TouchPhase,
// LocationServiceStatus), with Unity's values.
namespace UnityEngine
{
	/// <summary>
	/// Only a few of Unity's key codes are defined here, with Unity's numbers.
	/// </summary>
	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		A = 97,
		D = 100,
		R = 114,
		S = 115,
		W = 119,
		X = 120,
		Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		LeftShift = 304,
		Mouse0 = 323,
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		NaCl = 12,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2,
	}

	public enum CollisionFlags
	{
		None = 0,
		Below = 4,
	}

	public enum TouchPhase
	{
		Began = 0,
	}

	public enum LocationServiceStatus
	{
		Stopped = 0,
		Initializing = 1,
		Running = 2,
		Failed = 3,
	}
}
