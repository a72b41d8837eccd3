// Stand-in for the Unity engine: Input (scripted by the host and tests through the stand-in hooks) and Touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<KeyCode> releaseNextFrame = new List<KeyCode>();
		static Touch[] currentTouches = new Touch[0];
		static LocationService locationService;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// The arrow keys and WASD, as in Unity's default axes.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal")
				return KeyAxis(KeyCode.RightArrow, KeyCode.D) - KeyAxis(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical")
				return KeyAxis(KeyCode.UpArrow, KeyCode.W) - KeyAxis(KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}

		static float KeyAxis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

		public static LocationService location
		{
			get
			{
				if (locationService == null) locationService = new LocationService();
				return locationService;
			}
		}

		// Stand-in hook: holds (true) or releases (false) a key; the change shows in GetKeyDown/GetKeyUp this frame.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				if (held.Add(key)) down.Add(key);
			}
			else
			{
				if (held.Remove(key)) up.Add(key);
			}
		}

		// Stand-in hook: key down this frame, up the next frame.
		public static void Press(KeyCode key)
		{
			SetKey(key, true);
			releaseNextFrame.Add(key);
		}

		// Called by the player loop at the end of each frame.
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			KeyCode[] release = releaseNextFrame.ToArray();
			releaseNextFrame.Clear();
			foreach (KeyCode key in release) SetKey(key, false);
		}

		// Called by Engine.Reset.
		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			releaseNextFrame.Clear();
			currentTouches = new Touch[0];
			locationService = null;
		}
	}
}
