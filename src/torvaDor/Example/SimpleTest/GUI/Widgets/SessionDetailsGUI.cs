/*
 * Refreshes a greeting and a session label every frame from the user handle and session key of the
 * TorvaDorManager singleton's account.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest.GUI.Widgets
{
	public class SessionDetailsGUI : MonoBehaviour 
	{
		/// <summary>
		/// A user handle of "player1" renders as "Welcome, player1!", and a session key of "abc"
		/// renders as "( Session ID: abc )".
		/// </summary>
		private const string USERNAME_LABEL_FORMAT = "Welcome, {0}!";
		private const string SESSION_LABEL_FORMAT = "( Session ID: {0} )";
		
		public Text usernameLabel;
		public Text sessionIdLabel;

		private void Update () 
		{
			usernameLabel.text = string.Format(USERNAME_LABEL_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.userHandle);
			sessionIdLabel.text = string.Format(SESSION_LABEL_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.sessionKey);
		}
	}
}
