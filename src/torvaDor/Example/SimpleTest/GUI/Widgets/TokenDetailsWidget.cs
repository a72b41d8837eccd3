/*
 * Displays one token's wagered denomination and value as currency, and forwards its reveal and
 * cancel buttons to the TorvaDorManager singleton for that token id. Assigning the token property
 * redraws both labels. Selection is stored in the Toggle rather than in a field, so the panel's
 * select-all and the player's clicks share one state.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Data;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;

namespace torvaDor.Example.SimpleTest.GUI.Widgets
{
	public class TokenDetailsWidget : MonoBehaviour
	{
		private const string VALUE_FORMAT = "{0:C2}";

		private Token _token;
		public Token token
		{
			get 
			{
				return _token;
			}
			set
			{
				_token = value;
				// A null token blanks both labels instead of formatting them.
				if (_token != null)
				{
					wageredLabel.text = string.Format(VALUE_FORMAT, _token.denomination);
					winningsLabel.text = string.Format(VALUE_FORMAT, _token.value);
				}
				else
				{
					wageredLabel.text = string.Empty;
					winningsLabel.text = string.Empty;
				}
			}
		}

		public Toggle toggle;
		public Text wageredLabel;
		public Text winningsLabel;

		public bool isSelected
		{
			get
			{
				return toggle.isOn;
			}
			// Setting Toggle.isOn invokes its onValueChanged listeners when the value changes,
			// just as a click does.
			set
			{
				toggle.isOn = value;
			}
		}

		public void OnRevealButtonClicked()
		{
			// Needs a token to be assigned. Its id is both the target of the request and part of
			// the reason text, and completion goes to the same DemoSceneManager handler that the
			// bulk actions use.
			PersistentSingleton<TorvaDorManager>.Instance.RevealToken(this._token.id, string.Format("Test GUI Reveal Token[ID:{0}] Button Clicked", this._token.id), PersistentSingleton<DemoSceneManager>.Instance.OnBulkRemoveTokenActionFinished);
		}

		public void OnCancelButtonClicked()
		{
			PersistentSingleton<TorvaDorManager>.Instance.CancelToken(this.token.id, string.Format("Test GUI Cancel Token[ID:{0}] Button Clicked", this.token.id), PersistentSingleton<DemoSceneManager>.Instance.OnBulkRemoveTokenActionFinished);
		}
	}
}
