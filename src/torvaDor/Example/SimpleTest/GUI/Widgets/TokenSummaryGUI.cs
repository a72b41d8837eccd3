/*
 * Shows the token cache's total denomination and total value as two-decimal currency. Both are
 * read again from the TorvaDorManager singleton every frame, so the totals follow cache changes at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest.GUI.Widgets
{
	public class TokenSummaryGUI : MonoBehaviour 
	{
		private const string VALUE_FORMAT = "{0:C2}";

		public Text reservedWagerValueLabel;
		public Text associatedWinningsValueLabel;

		private void Update () 
		{
			reservedWagerValueLabel.text = string.Format(VALUE_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.tokenCache.totalDenomination);
			associatedWinningsValueLabel.text = string.Format(VALUE_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.tokenCache.totalValue);
		}
	}
}
