/*
 * Wraps screen size lookups and defines two value types for an embedded web view: edge insets that
 * are compared by their four values, and a message struct that parses a custom-scheme URL into
 * scheme, path and query arguments. The helper's properties read Unity's Screen on every access,
 * so they always reflect the current resolution. The insets and the message struct share no state
 * and need no call order, because a message is fully parsed in its constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// A helper class use to simplify regular tasks for UniWebView.
public class UniWebViewHelper
{
	/// Check if the application is running on a iPhone with retina screen. Deprecated since ver1.7.0.
	[Obsolete("RunningOnRetinaIOS() is deprecated in ver1.7.0. Use ScreenHeight() and ScreenWidth() and set inset based on that instead.", true)]
	public static bool RunningOnRetinaIOS() 
	{
		// Marking it obsolete with the error flag set to true means code that calls it does not
		// compile.
		return false;
	}

	/// Current screen height.
	public static int screenHeight
	{
		get
		{
			return Screen.height;
		}
	}

	/// Current screen width.
	public static int screenWidth
	{
		get
		{
			return Screen.width;
		}
	}
}

/// A data class represents the edge insets of a UniWebView.
/// Use screen space here. Even when an object is rotated or scaled in 3D view, it will target on the
/// 2D screen space. So that a clear plane will be used (for example, on left), after the edge insets 
/// are applied to the web view gameObject. This behave just like the UIEdgeInsets of UIKit on iOS.
[Serializable]
public class UniWebViewEdgeInsets {
	/// The top inset.
	public int top;
	/// The left inset.
	public int left;
	/// The bottom inset.
	public int bottom;
	/// The right inset.
	public int right;

	/// Constructor.
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}

	/// An override for the getHashCode. Needed when overriding the Equal.
	public override int GetHashCode()
	{
		// Equal insets always give equal hashes because the hash comes from the sum of the four
		// values. Different insets can share a hash too: (1,2,3,4) and (4,3,2,1) both sum to 10.
		return (top + left + bottom + right).GetHashCode();
	}

	/// Internal use. Used to compare with a UniWebViewEdgeInsets's instance.
	public override bool Equals(object obj)
	{
		// Because of the exact-type check, a subclass instance never equals a base-class instance,
		// even when all four values match.
		if (obj == null || GetType() != obj.GetType()) {
			return false;
		}
		var other = (UniWebViewEdgeInsets)obj;
		return (top == other.top) && (left == other.left) && (bottom == other.bottom) && (right == other.right);
	}

	/// 
	/// Check if 2 UniWebViewEdgeInsets' instances has an equal value.
	/// 
	/// <returns><c>true</c>, if the instances are considered as being equals, <c>false</c> otherwise .</returns>
	/// <param name="inset1">Inset1.</param>
	/// <param name="inset2">Inset2.</param>
	public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		// Both operators defer to Equals, so they compare the four values rather than references;
		// two nulls are equal, and null never equals an instance.
		return Equals(inset1, inset2);
	}

	/// 
	/// Check if 2 UniWebViewEdgeInsets' instances has a different value.
	/// 
	/// <returns><c>true</c>, if the instances are not considered as being equals, <c>false</c> otherwise. .</returns>
	/// <param name="inset1">Inset1.</param>
	/// <param name="inset2">Inset2.</param>
	public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		return !Equals(inset1, inset2);
	}
}

/// Represents a custom scheme message emitted from an UniWebView. 
/// Provide simple accessor to get the path and the arguments passed in the custom scheme URL.
public struct UniWebViewMessage
{
	/// The raw message emitted from the UniWebView.
	public string rawMessage
	{
		get;
		private set;
	}

	/// The scheme of the message. The message will only be emitted when it has "uniwebview" scheme.
	public string scheme
	{
		get;
		private set;
	}

	/// The path of the message. For example, in a message "uniwebview://appmethod?key=value", the path is "appmethod".
	public string path
	{
		get;
		private set;
	}

	/// The parameters of the messages. For example, in a message "uniwebview://appmethod?key=value", the args will
	/// have [key] to be "value".
	public Dictionary<string, string> args
	{
		get;
		private set;
	}

	/// <summary>
	/// Chaining to this() zero-initializes every auto-property first, which a struct constructor
	/// needs before it assigns them. When parsing fails, scheme, path and args stay null.
	/// </summary>
	public UniWebViewMessage(string rawMessage) : this()
	{
		this.rawMessage = rawMessage;

		var segments = rawMessage.Split(new string[] { "://" }, StringSplitOptions.None);
		if (segments.Length >= 2) {
			this.scheme = segments[0];
			var components = string.Empty;
			// Everything after the first "://" is joined back together with the separators
			// removed, so later occurrences do not start new segments.
			for (var i = 1; i < segments.Length; i++) {
				components += segments[i];
			}
			var paths = components.Split(new char[] { '?' });

			this.path = paths[0];
			this.args = new Dictionary<string, string>();
			if (paths.Length > 1) {
				var args = paths [1].Split (new char[]{ '&' });
				foreach (var arg in args) {
					var argSeg = arg.Split (new char[]{ '=' });
					if (argSeg.Length > 1) {
						// Indexer assignment, rather than Add, means a repeated key keeps its last
						// value instead of throwing. Only the value is URL-unescaped; the key is
						// used as written.
						this.args [argSeg [0]] = WWW.UnEscapeURL (argSeg [1]);
					}
				}
			}
		}
		else {
			Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}
}
