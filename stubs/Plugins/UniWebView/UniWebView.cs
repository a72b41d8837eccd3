// Stand-in for the UniWebView plug-in's web view component, a plain stand-in of the device's web view: it prints what it would
// load and show, and reports each load as begun and then complete (on later frames, as a device does). No page is fetched, so no
// page sends a message (OnReceivedMessage is never raised).
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadBeginDelegate OnLoadBegin;
	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public bool loadOnStart;
	public bool autoShowWhenLoadComplete;
	public bool toolBarShow;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	void Start()
	{
		if (loadOnStart)
		{
			Load();
		}
	}

	public void Load()
	{
		string loading = url;
		Console.WriteLine("[WebView] load " + loading);
		UniWebViewNativeListener.WebViewLoading(true);
		PluginCallbacks.Post(delegate
		{
			if (this == null)
				return;
			if (OnLoadBegin != null)
				OnLoadBegin(this, loading);
			PluginCallbacks.Post(delegate
			{
				if (this == null)
					return;
				UniWebViewNativeListener.WebViewLoading(false);
				if (OnLoadComplete != null)
					OnLoadComplete(this, true, null);
				if (autoShowWhenLoadComplete)
					Show();
			});
		});
	}

	public void Show()
	{
		Console.WriteLine("[WebView] show " + url + " (insets " + insets.top + "," + insets.left + "," + insets.bottom + "," + insets.right + (toolBarShow ? ", tool bar" : "") + ")");
		UniWebViewNativeListener.WebViewDisplayed(true);
	}

	public void Hide()
	{
		Console.WriteLine("[WebView] hide " + url);
		UniWebViewNativeListener.WebViewDisplayed(false);
	}

	public void Stop()
	{
		Console.WriteLine("[WebView] stop " + url);
	}

	public void ShowToolBar(bool animate)
	{
		toolBarShow = true;
		Console.WriteLine("[WebView] tool bar shown");
	}

	public void AddUrlScheme(string scheme)
	{
		Console.WriteLine("[WebView] url scheme " + scheme);
	}
}
