// Stand-in helper shared by the plug-in stand-ins (Tapjoy, the app store, UniWebView): a device's native plug-ins answer
// asynchronously, through the player loop. Post queues a callback; a hidden component runs it on the next frame's Update.
// The component is made on first use and lives across scenes; when the world is reset it is gone, and so are its pending callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginCallbacks : MonoBehaviour
{
	static PluginCallbacks pump;

	List<Action> pending = new List<Action>();

	public static void Post(Action callback)
	{
		if (pump == null)
		{
			GameObject go = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(go);
			pump = go.AddComponent<PluginCallbacks>();
		}
		pump.pending.Add(callback);
	}

	void Update()
	{
		// Callbacks posted while these run wait for the next frame.
		List<Action> now = pending;
		pending = new List<Action>();
		foreach (Action callback in now)
		{
			callback();
		}
	}
}
