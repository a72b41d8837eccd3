// Stand-in for the Unity engine: Resources, loading what the host or tests registered under a path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		// Stand-in hook: what Load returns for this path (a GameObject is the prefab).
		public static void Register(string path, Object obj) { registered[path] = obj; }

		public static Object Load(string path)
		{
			Object obj;
			return registered.TryGetValue(path, out obj) ? obj : null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object obj = Load(path);
			return systemTypeInstance.IsInstanceOfType(obj) ? obj : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		// Called by Engine.Reset.
		internal static void Clear() { registered.Clear(); }
	}
}
