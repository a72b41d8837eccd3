// Stand-in for the Tapjoy Unity plug-in (legacy TapjoyPlugin API), a plain ad and offer service: connecting succeeds, the
// offer wall opens and closes, and tap points are a balance kept here (0 until awarded) that is got, spent and awarded.
// As on a device, every answer comes back through the plug-in's events on a later frame (see PluginCallbacks).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;

	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;

	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;

	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;

	public static event Action<int> tapPointsEarned;

	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;

	public static event Action getDisplayAdSucceeded;
	public static event Action getDisplayAdFailed;

	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;

	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;

	static int tapPoints = 0;
	static bool logging = false;

	public static void EnableLogging(bool enable)
	{
		logging = enable;
	}

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
	{
		Log("connect " + appId);
		PluginCallbacks.Post(delegate
		{
			if (connectCallSucceeded != null)
				connectCallSucceeded();
		});
	}

	public static void GetTapPoints()
	{
		PluginCallbacks.Post(delegate
		{
			if (getTapPointsSucceeded != null)
				getTapPointsSucceeded(tapPoints);
		});
	}

	// Succeeds with the balance left; more than the balance fails and keeps it.
	public static void SpendTapPoints(int points)
	{
		PluginCallbacks.Post(delegate
		{
			if (points > tapPoints)
			{
				if (spendTapPointsFailed != null)
					spendTapPointsFailed();
				return;
			}
			tapPoints -= points;
			if (spendTapPointsSucceeded != null)
				spendTapPointsSucceeded(tapPoints);
		});
	}

	public static void AwardTapPoints(int points)
	{
		PluginCallbacks.Post(delegate
		{
			tapPoints += points;
			if (awardTapPointsSucceeded != null)
				awardTapPointsSucceeded();
		});
	}

	// The last known balance, without asking the service.
	public static int QueryTapPoints()
	{
		return tapPoints;
	}

	public static void ShowOffers()
	{
		Console.WriteLine("[Tapjoy] offer wall");
		RaiseView(TapjoyViewType.OFFERWALL);
	}

	public static void ActionComplete(string actionId)
	{
		Log("action complete " + actionId);
	}

	public static void SetUserID(string userId)
	{
		Log("user " + userId);
	}

	// The view opens on the next frame and closes on the one after.
	internal static void RaiseView(TapjoyViewType type)
	{
		PluginCallbacks.Post(delegate
		{
			if (viewOpened != null)
				viewOpened(type);
			PluginCallbacks.Post(delegate
			{
				if (viewClosed != null)
					viewClosed(type);
			});
		});
	}

	// A rewarded video of a placement event: it opens and starts, then (a frame later) completes and its view closes.
	internal static void VideoStarted()
	{
		Console.WriteLine("[Tapjoy] video ad");
		if (viewOpened != null)
			viewOpened(TapjoyViewType.VIDEO_AD);
		if (videoAdStarted != null)
			videoAdStarted();
	}

	internal static void VideoCompleted()
	{
		if (videoAdCompleted != null)
			videoAdCompleted();
		if (viewClosed != null)
			viewClosed(TapjoyViewType.VIDEO_AD);
	}

	static void Log(string text)
	{
		if (logging)
			Debug.Log("[Tapjoy] " + text);
	}
}
