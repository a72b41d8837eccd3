// Stand-in for the Tapjoy plug-in's placement events (TapjoyEvent, ITapjoyEvent, TapjoyEventRequest): an event is sent and
// reports content available; showing it makes the content appear, plays a rewarded video through and makes the content
// disappear. The answers come on later frames, as on a device (see PluginCallbacks).
using System;
using UnityEngine;

public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);
}

// The action request that SolnoLioTapJoy.DidRequestAction takes; the service never asks for an action here.
public class TapjoyEventRequest
{
}

public class TapjoyEvent
{
	string name;
	string parameter;
	ITapjoyEvent callback;
	bool autoPresent = true;

	public TapjoyEvent(string eventName, string eventParameter, ITapjoyEvent callback)
	{
		name = eventName;
		parameter = eventParameter;
		this.callback = callback;
	}

	public void EnableAutoPresent(bool autoPresent)
	{
		this.autoPresent = autoPresent;
	}

	public void Send()
	{
		Console.WriteLine("[Tapjoy] event " + name + (parameter != null ? " (" + parameter + ")" : ""));
		PluginCallbacks.Post(delegate
		{
			callback.SendEventSucceeded(this, true);
			if (autoPresent)
				Show();
		});
	}

	public void Show()
	{
		PluginCallbacks.Post(delegate
		{
			callback.ContentDidAppear(this);
			TapjoyPlugin.VideoStarted();
			PluginCallbacks.Post(delegate
			{
				TapjoyPlugin.VideoCompleted();
				callback.ContentDidDisappear(this);
			});
		});
	}
}
