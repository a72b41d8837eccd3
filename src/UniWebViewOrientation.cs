/// <summary>
/// Orientation choices for a UniWebView; Portrait is 0 and is the default.
/// </summary>
public enum UniWebViewOrientation {
	Portrait = 0,
	LandScape = 1
}
