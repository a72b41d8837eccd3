/*
 * Rewrites six account balance labels every frame from the TorvaDorManager singleton's account, so
 * the labels follow balance changes without any event wiring. Each value is formatted as currency
 * with two decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest.GUI.Widgets
{
	public class AccountBalancesGUI : MonoBehaviour 
	{
		/// <summary>
		/// The C2 specifier uses the current culture's currency symbol and rounds to two places;
		/// under en-US, 12.5 prints as "$12.50".
		/// </summary>
		private const string MONEY_FORMAT = "{0:C2}";

		public Text cashBalanceLabel;
		public Text heldCashBalanceLabel;
		public Text availableCashBalanceLabel;
		public Text pendingGameplayBalanceLabel;
		public Text availableGameplayBalanceLabel;
		public Text reservedGameplayBalanceLabel;

		private void Update () 
		{
			// The singleton must already hold an account with balances when this component first
			// updates, because every frame dereferences them.
			availableCashBalanceLabel.text = string.Format(MONEY_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableCashBalance);
			availableGameplayBalanceLabel.text = string.Format(MONEY_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance);
			cashBalanceLabel.text = string.Format(MONEY_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.balances.cashBalance);
			heldCashBalanceLabel.text = string.Format(MONEY_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.balances.heldCashBalance);
			pendingGameplayBalanceLabel.text = string.Format(MONEY_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.balances.pendingGameplayBalance);
			reservedGameplayBalanceLabel.text = string.Format(MONEY_FORMAT, PersistentSingleton<TorvaDorManager>.Instance.account.balances.reservedGameplayBalance);
		}
	}
}
