// Stand-in for the Unity engine: Debug (log lines go to Console.Out).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }

		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }

		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
		/// <summary>
		/// Ignores context; Unity ties the entry to that object.
		/// </summary>
		public static void LogError(object message, Object context) { LogError(message); }
	}
}
