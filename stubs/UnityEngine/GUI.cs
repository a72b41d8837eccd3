// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout) and Gizmos. Nothing is drawn: what an OnGUI pass
// draws is listed in GUI.Drawn, and GUI.Click(label) makes the next button with that label report a click.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUI
	{
		static List<string> clicks = new List<string>();

		// What the last OnGUI pass drew: "[button] caption", "[box] text", or a label's text.
		public static List<string> Drawn = new List<string>();

		// Stand-in hook: the next Button drawn with this label returns true, once.
		public static void Click(string label)
		{
			clicks.Add(label);
		}

		// Called by the player loop before each OnGUI pass.
		internal static void NewFrame()
		{
			Drawn = new List<string>();
		}

		internal static void Reset()
		{
			clicks.Clear();
			Drawn = new List<string>();
		}

		internal static bool DrawButton(string text)
		{
			Drawn.Add("[button] " + text);
			return clicks.Remove(text);
		}

		public static bool Button(Rect position, string text)
		{
			return DrawButton(text);
		}

		public static void Label(Rect position, string text)
		{
			Drawn.Add(text);
		}

		public static void Box(Rect position, string text)
		{
			Drawn.Add("[box] " + text);
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.DrawButton(text);
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Drawn.Add(text);
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
