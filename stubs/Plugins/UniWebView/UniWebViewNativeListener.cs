// Stand-in for UniWebView's native listener as changed for the torvaDor SDK: the component that receives the device web view's
// messages, with static events telling whether a web view is displayed and whether one is loading. Here the UniWebView stand-in
// raises them itself.
using System;
using UnityEngine;

public class UniWebViewNativeListener : MonoBehaviour
{
	public static event Action<bool> OnWebViewDisplayed;
	public static event Action<bool> OnWebViewLoading;

	internal static void WebViewDisplayed(bool displayed)
	{
		if (OnWebViewDisplayed != null)
			OnWebViewDisplayed(displayed);
	}

	internal static void WebViewLoading(bool loading)
	{
		if (OnWebViewLoading != null)
			OnWebViewLoading(loading);
	}
}
