/*
 * The SDK's log: passes each message on to the engine's Debug log at the same level.
 */
using UnityEngine;

namespace torvaDor.Utilities.Debugging {
	public static class DebugManager {
		public static void Log(string message) {
			Debug.Log(message);
		}

		public static void LogWarning(string message) {
			Debug.LogWarning(message);
		}

		public static void LogError(string message) {
			Debug.LogError(message);
		}
	}
}
