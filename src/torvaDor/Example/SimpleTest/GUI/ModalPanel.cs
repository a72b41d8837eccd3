/*
 * Shows a message and, when dismissed, runs the stored callback if one was given, then destroys
 * its own GameObject. ShowModal sets both the text and the callback; a null callback is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest.GUI
{
	[RequireComponent (typeof(Canvas))]
	public class ModalPanel : MonoBehaviour 
	{
		public Text messageLabel;

		private System.Action ReturnHandler;

		public void ShowModal (string message, System.Action returnHandler)
		{
			messageLabel.text = message;
			ReturnHandler = returnHandler;
		}

		public void OnDismissModal ()
		{
			if (ReturnHandler != null)
			{
				ReturnHandler();
			}
			Destroy(this.gameObject);
		}
	}
}
