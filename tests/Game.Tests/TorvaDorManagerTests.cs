using System.Collections.Generic;
using System.Reflection;
using torvaDor;
using torvaDor.GUI;
using UnityEngine;
using Xunit;
using Sdk = torvaDor.TorvaDorManager;

// The game's wrapper of the wagering SDK and the SDK's manager, singleton and web view panel, on the start's resources.
public class TorvaDorManagerTests
{
	// The game's wrapper in a scene, with the SDK's manager it reaches for made from its prefab and started.
	static TorvaDorManager StartWrapper()
	{
		TestEnv.Reset();
		Scenes.Register();
		TorvaDorManager wrapper = null;
		Engine.Build(() => wrapper = new GameObject("TorvaDorManager").AddComponent<TorvaDorManager>());
		Engine.Frames(2);
		return wrapper;
	}

	// The SDK's platform interface reports a successful login, as its HTTP plug-in would.
	static void SdkLogsIn()
	{
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
		object platform = typeof(Sdk).GetField("platformInterface", flags).GetValue(Sdk.Instance);
		platform.GetType().GetMethod("RaiseLoginStatusChangedEvent", flags).Invoke(platform, new object[] { null, true });
	}

	[Fact]
	public void WrapperAnswersLoginAndLogoutAtOnceWhenThereIsNothingToDo()
	{
		TorvaDorManager wrapper = StartWrapper();
		List<Sdk.LoginStatus> heard = new List<Sdk.LoginStatus>();
		bool timedOut = false;
		wrapper.onTimeOut += () => timedOut = true;

		wrapper.Logout(s => heard.Add(s), null);
		Assert.Equal(new[] { Sdk.LoginStatus.LoggedOut }, heard);

		SdkLogsIn();
		heard.Clear();
		wrapper.Login(s => heard.Add(s), e => { });
		Assert.Equal(new[] { Sdk.LoginStatus.LoggedIn }, heard);
		Engine.Wait(61f);
		Assert.False(timedOut);
	}

	[Fact]
	public void SdkStaysLoggedInThroughOneNetworkError()
	{
		StartWrapper();
		SdkLogsIn();
		Assert.Equal(Sdk.LoginStatus.LoggedIn, Sdk.Instance.loginStatus);

		// With no HTTP plug-in, the location request ends in a network error.
		TorvaDorError heard = null;
		Sdk.Instance.AuthorizeLocation((ok, error) => heard = error);

		Assert.Equal(TorvaDorError.ErrorType.NetworkError, heard.errorType);
		Assert.Equal(Sdk.LoginStatus.LoggedIn, Sdk.Instance.loginStatus);
	}

	[Fact]
	public void FailedRevealIsReportedAsAFailure()
	{
		StartWrapper();
		bool? result = null;
		string message = null;
		TorvaDorTokenManager.Instance.RevealTokens((res, error) => { result = res; message = error; });

		// A network error from the SDK while the reveal waits.
		Sdk.Instance.AuthorizeLocation((ok, error) => { });

		Assert.False(result);
		Assert.Contains("not configured", message);
	}

	[Fact]
	public void EdgeInsetsCompareWithNull()
	{
		UniWebViewEdgeInsets none = null;
		UniWebViewEdgeInsets zero = new UniWebViewEdgeInsets(0, 0, 0, 0);

		Assert.True(none == null);
		Assert.False(none != null);
		Assert.False(none == zero);
		Assert.True(none != zero);
		Assert.False(zero == none);
		Assert.True(zero == new UniWebViewEdgeInsets(0, 0, 0, 0));
	}

	[Fact]
	public void SceneSdkManagerReadBeforeItsAwakeStays()
	{
		TestEnv.Reset();
		Scenes.Register();
		Sdk inScene = null;
		Sdk seen = null;
		Engine.Build(() =>
		{
			inScene = ((GameObject)Object.Instantiate(Resources.Load("b Spot Manager"))).GetComponent<Sdk>();
			seen = Sdk.Instance;
		});
		Engine.Frames(2);

		Assert.Same(inScene, seen);
		Assert.True(inScene != null);
		Assert.Same(inScene, Sdk.Instance);
	}

	[Fact]
	public void DisabledWebViewPanelNoLongerHearsTheWebView()
	{
		TestEnv.Reset();
		Scenes.Register();
		UniWebViewPanel panel = null;
		Engine.Build(() => panel = new GameObject("WebViewPanel").AddComponent<UniWebViewPanel>());
		Engine.Frame();
		UniWebView view = new GameObject("WebView").AddComponent<UniWebView>();

		panel.enabled = false;
		view.Hide();
		Assert.True(panel.gameObject.activeSelf);

		panel.enabled = true;
		view.Hide();
		Assert.False(panel.gameObject.activeSelf);
	}
}
