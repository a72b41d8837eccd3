/*
 * Keeps a wagering widget in step with the manager's single-step setting each frame. It shows
 * either the single-step widget or the two two-step widgets, and in two-step mode it enables the
 * wager button and labels it with the upcoming wager. Its buttons pass the token-group field's
 * text to DemoSceneManager.
 */
using UnityEngine;
using UnityEngine.UI;

using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest.GUI.Widgets{
	public class WageringGUI : MonoBehaviour {
		private const string WAGER_BUTTON_LABEL = "Wager {0:C2}";
		private const string AUTO_WAGER_ENABLED = "Single Step Wagering is currently enabled.";
		private const string AUTO_WAGER_DISABLED = "Single Step Wagering is currently disabled.";
		
		public Text automaticWageringStatusLabel;
		public GameObject automaticWageringWidget;
		public GameObject twoStepShowWageringPanelWidget;
		public GameObject twoStepPlaceWagerPanelWidget;
		
		public Button twoStepWagerButton;
		public Text twoStepWagerButtonLabel;
		public InputField tokenGroupInputField;
		
		/// <summary>
		/// Starts true, so the widgets and status label are rewritten only once singleStepWagering
		/// differs from the last value seen. If the setting is true from the start, the scene's
		/// initial widget setup is left as is.
		/// </summary>
		private bool showingAutomaticWageringWidget = true;

		private void Update () {
			if(TorvaDorManager.Instance.guiConfiguration.wagerPanel.singleStepWagering != showingAutomaticWageringWidget) {
				showingAutomaticWageringWidget = TorvaDorManager.Instance.guiConfiguration.wagerPanel.singleStepWagering;
				
				automaticWageringStatusLabel.text = showingAutomaticWageringWidget ? AUTO_WAGER_ENABLED : AUTO_WAGER_DISABLED;
				automaticWageringWidget.SetActive(showingAutomaticWageringWidget);
				twoStepShowWageringPanelWidget.SetActive(!showingAutomaticWageringWidget);
				twoStepPlaceWagerPanelWidget.SetActive(!showingAutomaticWageringWidget);
			}
			
			// The button is enabled only when upcomingWager is positive and no more than
			// availableGameplayBalance. For example, a wager of 2.5 with a balance of 2 leaves it
			// disabled but labelled "Wager $2.50" under en-US. At zero or below, the label keeps
			// its last text.
			if(!TorvaDorManager.Instance.guiConfiguration.wagerPanel.singleStepWagering) {
				if (TorvaDorManager.Instance.upcomingWager <= 0) {
					twoStepWagerButton.interactable = false;
				} else {
					twoStepWagerButton.interactable = TorvaDorManager.Instance.upcomingWager <= TorvaDorManager.Instance.account.balances.availableGameplayBalance;
					twoStepWagerButtonLabel.text = string.Format(WAGER_BUTTON_LABEL, TorvaDorManager.Instance.upcomingWager);
				}
			}
		}

		public void OnShowWageringPanelButtonClicked() {
			DemoSceneManager.Instance.OnShowWageringPanelButtonClicked(tokenGroupInputField.text);
		}
		
		public void OnPlaceWagerButtonClicked() {
			DemoSceneManager.Instance.OnPlaceWagerButtonClicked(tokenGroupInputField.text);
		}
	}
}
