/*
 * Drives a modal wager-picking panel: it slides in and out, keeps the chosen wager inside the
 * player's available gameplay balance, and passes that wager to the shared TorvaDorManager.
 * Display opens and closes the panel by tweening the overlay alpha and the transition pane. When
 * opening, it picks the starting wager and restyles the preset buttons by affordability. The
 * preset buttons, the step buttons and the custom value all write through the wager property,
 * which clamps the value, updates the label and buttons, and copies the result into the manager's
 * upcomingWager. An inTransition flag, set when a tween starts and cleared when it finishes, makes
 * the account, SetWager and dismiss handlers ignore input mid-animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using torvaDor;
using torvaDor.Data;
using torvaDor.Utilities;

namespace torvaDor.GUI {
	public class WageringPanel : MonoBehaviour {
		//BEGIN CONSTANTS//
		private static Color gray = new Color(0.8f, 0.8f, 0.8f, 1.0f);
		private static Color green = new Color(0.525f, 0.725f, 0.043f, 1.0f);

		private const string increaseBalance = "Increase Your Balance";
		private const string wagerExceedsBalance = "Bet Exceeds Balance";
		private const string notEnoughFunds = "Not Enough Funds";
		//END CONSTANTS//
		public Canvas canvas;
		public TweenManager overlay;
		public TweenManager transitionPane;
		public TweenManager wageringContainer;
		public RectTransform accountContainer;

		public Text playButtonLabel;
		public Text availableGameplayBalanceLabel;
		public Text upcomingWagerLabel;
		public Text addFundsMessage;
		public Image[] buttons;
		public Button smallDecrementButton;
		public Button largeDecrementButton;
		public Button smallIncrementButton;
		public Button largeIncrementButton;
		public Button customWagerImage;
		public GameObject backButton;

		public Action onStartPressed;
		public Action onPanelDismissed;
		public TorvaDorRequestHandler<Token[]> onPlayTokenCompleted;

		public bool isDisplayed { get; private set; }

		private float _wager;
		/// <summary>
		/// Every write is clamped: the lower bound 0.25 is applied first, then the balance cap. So
		/// a balance of 0.10 yields a wager of 0.10, and a zero balance yields 0. Both branches
		/// below apply the same rules. Decrement buttons stay enabled only above 0.25, increment
		/// buttons only below the balance.
		/// </summary>
		public float wager {
			get {
				return _wager;
			}
			set {
				_wager = value;

				if(_wager < 0.25f) { _wager = 0.25f; }
				if(_wager > PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance) { _wager = PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance; }

				upcomingWagerLabel.text = string.Format("${0}", _wager.ToString("0.00"));

				if(_wager > 2) {
					smallDecrementButton.interactable = (_wager > 0.25f);
					largeDecrementButton.interactable = (_wager > 0.25f);
					smallIncrementButton.interactable = (_wager < PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance);
					largeIncrementButton.interactable = (_wager < PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance);
				} else {
					smallDecrementButton.interactable = (_wager > 0.25f);
					largeDecrementButton.interactable = (_wager > 0.25f);
					smallIncrementButton.interactable = (_wager < PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance);
					largeIncrementButton.interactable = (_wager < PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance);
				}

				// The clamped value is shared through the manager, so StartButtonPressed and a
				// later Display with rememberLastWager can read it back.
				PersistentSingleton<TorvaDorManager>.Instance.upcomingWager = _wager;
			}
		}

		private Rect canvasRect {
			get {
				return canvas.pixelRect;
			}
		}

		/// <summary>
		/// Only tweens started with OnTransitionComplete clear this flag (the transition pane and
		/// the wagering container). The overlay alpha tween does not.
		/// </summary>
		private bool inTransition;

		public Sprite capUnpressed;
		public Sprite capPressed;

		//ignore the OnButtonPressed event that fires when the value is changed via the slider//
		private bool ignoreButtonPress;

		#region initialization

		protected void Start() {
			//overlay position//
			Single transitionPaneHeight = (canvasRect.height*transitionPane.rectTransform.anchorMax.y);

			// Both offsets are pushed down by the pane's height, which is the canvas height scaled
			// by its top anchor, so the pane starts off-screen. Display tweens it between this
			// height and 0.
			transitionPane.rectTransform.offsetMin = new Vector2(0, -transitionPaneHeight);
			transitionPane.rectTransform.offsetMax = new Vector2(0, -transitionPaneHeight);

			// Parks the account container one canvas width to the right, off-screen, until
			// DisplayAccountContainer slides the wagering container over.
			accountContainer.offsetMin = new Vector2(canvasRect.width, 0);
			accountContainer.offsetMax = new Vector2(canvasRect.width, 0);

			// Alpha starts at 0 so the first Display fades in from transparent. OnAlphaComplete
			// deactivates the object whenever alpha returns to 0.
			overlay.graphic.color = new Color(overlay.graphic.color.r, overlay.graphic.color.g, overlay.graphic.color.b, 0.0f);

			//set the custom text to its default state (deactivated)//
			SetCustomContainerImage(false);

			//customize play button text//
			if(!string.IsNullOrEmpty(PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.customPlayButtonText)) {
				playButtonLabel.text = PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.customPlayButtonText;
			}
		}

		#endregion

		public string tokenGroup;

		/// <summary>
		/// Display the subview panel.
		/// </summary>
		/// <param name="shouldDisplay">If set to <c>true</c> should display.</param>
		public void Display(Boolean shouldDisplay) {
			isDisplayed = shouldDisplay;

			//tween the color of the overlay//
			overlay.InitiateTween(overlay.graphic.color.a, shouldDisplay ? 0.75f : 0.0f, 0.5f, TweenManager.TweenType.Alpha, new Action(OnAlphaComplete), iTweenTorvaDor.EaseType.easeInOutQuad, true);

			//tween the transition pane//
			Single transitionPaneHeight = (canvasRect.height*transitionPane.rectTransform.anchorMax.y);

			// Opening tweens from the pane height to 0 and closing tweens the reverse, and either
			// way OnTransitionComplete clears inTransition.
			transitionPane.InitiateTween(shouldDisplay ? transitionPaneHeight : 0.0f, shouldDisplay ? 0.0f : transitionPaneHeight, 0.5f, TweenManager.TweenType.Vertical, new Action(OnTransitionComplete));

			if(shouldDisplay) {
				//make object visible - not done until this point to prevent overlapping of alpha and transition pane tweening//
				gameObject.SetActive(true);

				//show modal if the player has nothing to play with//
				if(PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance == 0) {
					// With nothing to spend, the add-funds view opens straight away, and the back
					// button below is hidden.
					DisplayAccountContainer(true, notEnoughFunds);
				} else {
					DisplayAccountContainer(false);
				}

				//show/hide back button//
				backButton.SetActive((PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance == 0 ? false : true));

				//set available gameplay balance//
				availableGameplayBalanceLabel.text = string.Format("${0}", PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance.ToString("0.00"));

				//check whether to play the previous wager or go back to default//
				if(!PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.rememberLastWager) {
					// The default is used when remembering is off, when nothing was remembered
					// (DismissPanel zeroes upcomingWager), or when the remembered wager now
					// exceeds the balance. For example, a remembered 5 with a balance of 3 falls
					// back to the default, which the setter still clamps.
					wager = PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.defaultWagerValue;
				} else if(PersistentSingleton<TorvaDorManager>.Instance.upcomingWager == 0) {
					wager = PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.defaultWagerValue;
				} else if(wager > PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance) {
					wager = PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.defaultWagerValue;
				}

				//visual-state preset wager buttons based on user balance//
				for(int i = 0; i < buttons.Length; i++) {
					Transform btn = buttons[i].transform;
					// Buttons with two or more children hold a cap image at index 0 and the label
					// at index 1; otherwise the label is child 0.
					Int32 labelChildIndex = (btn.transform.childCount >= 2 ? 1 : 0);

					Text btnLabel = btn.GetChild(labelChildIndex).GetComponent<Text>();

					CheckButtonLabelState(btnLabel);
				}

				//enable/disable the wager buttons upon open//
				OnButtonPressed(null);

				//hide the selected-state of the custom wager image//
				SetCustomContainerImage(false);
			}

			inTransition = true;
		}

		public void OnDisplayAccountPressed(Boolean shouldDisplay) {
			if(!inTransition) {
				DisplayAccountContainer(shouldDisplay, increaseBalance);
			}
		}

		public void SetWager(float value) {
			if(!inTransition) {
				// An unaffordable value leaves the wager unchanged and only sets the flag, so the
				// next OnButtonPressed skips highlighting.
				if(value > PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance) {
					ignoreButtonPress = true;
				} else {
					wager = value;
				}
			}
		}

		public void OnButtonPressed(Image selectedButton) {
			// The flag is consumed by exactly one call, since it is cleared after this block
			// whether or not the block ran.
			if(!ignoreButtonPress) {
				//check which button was highlighted//
				foreach(Image btn in buttons) {
					Text btnLabel = null;
					Image btnCap = null;

					if(btn.transform.childCount >= 2) {
						btnCap = btn.transform.GetChild(0).GetComponent<Image>();
						btnLabel = btn.transform.GetChild(1).GetComponent<Text>();
					} else {
						btnLabel = btn.transform.GetChild(0).GetComponent<Text>();
					}
					//set the selected button to be unfocusable and highlighted and unhighlight/reactivate all other buttons//
					if(btn == selectedButton) { 
						btn.GetComponent<Button>().interactable = false;

						if(btnLabel != null) { btnLabel.color = green; }
						if(btnCap != null) { btnCap.sprite = capPressed; }
					} else {
						btn.GetComponent<Button>().interactable = true;

						if(btnLabel != null) { CheckButtonLabelState(btnLabel); }
						if(btnCap != null) { btnCap.sprite = capUnpressed; }
					}
				}

				//unhighlight the custom value text//
				SetCustomContainerImage(true);
			}

			ignoreButtonPress = false;
		}

		public void ModifyCustomValueSmall(Boolean isPositive) {
			//if they press plus when they are at the max, display the wagering exceeds balance message//
			if(isPositive && wager == PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance) {
				DisplayAccountContainer(true, wagerExceedsBalance);
			}

			// Steps are 1 at or above 2 and 0.25 below. For example, 1.75 goes up to 2.00 and then
			// 3.00, while 2.00 goes down to 1.00.
			if(wager >= 2) {
				wager += (isPositive ? 1 : -1);
			} else {
				wager += (isPositive ? 0.25f : -0.25f);
			}

			SetCustomContainerImage(false);
		}

		public void ModifyCustomValueLarge(Boolean isPositive) {
			//if they press plus when they are at the max, display the wagering exceeds balance message//
			if(isPositive && wager == PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance) {
				DisplayAccountContainer(true, wagerExceedsBalance);
			}

			// Steps are 10 at or above 2 and 1 below. For example, 1.50 goes up to 2.50 and then
			// 12.50, which is capped at the balance.
			if(wager >= 2) {
				wager += (isPositive ? 10 : -10);
			} else {
				wager += (isPositive ? 1 : -1);
			}

			SetCustomContainerImage(false);
		}

		public void StartButtonPressed() {
			//close the panel//
			Display(false);

			// The panel starts closing before the callback runs. In single-step mode, one token is
			// played afterwards at the current wager.
			if(onStartPressed != null) {
				onStartPressed();
			}

			if(PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.wagerPanel.singleStepWagering) {
				PersistentSingleton<TorvaDorManager>.Instance.PlayToken(wager, 1, onPlayTokenCompleted, tokenGroup);
			}
		}

		public void PurchaseButtonPressed() {
			PersistentSingleton<TorvaDorManager>.Instance.ViewProfile();

			//close this gui panel//
			DismissPanel();
		}

		/// <summary>
		/// Close the panel.
		/// </summary>
		public void DismissPanel() {
			if(!inTransition) {
				//close the panel//
				Display(false);
				//reset the upcoming wager to prevent the same values from being reused//
				PersistentSingleton<TorvaDorManager>.Instance.upcomingWager = 0;

				if(onPanelDismissed != null) {
					onPanelDismissed();
				}
			}
		}

		private void DisplayAccountContainer(Boolean shouldDisplay, String message = "") {
			// The tween runs only if the container is not already at the requested position (0
			// when hidden, minus the canvas width when shown), so repeated calls neither restart
			// the animation nor re-lock inTransition.
			if((!shouldDisplay && wageringContainer.rectTransform.offsetMin.x != 0) || (shouldDisplay && wageringContainer.rectTransform.offsetMin.x != -canvasRect.width)) {
				if(shouldDisplay) { 
					addFundsMessage.text = message; 
				}

				wageringContainer.InitiateTween(shouldDisplay ? 0.0f : canvasRect.width, shouldDisplay ? canvasRect.width : 0.0f, 0.5f, TweenManager.TweenType.Horizontal, new Action(OnTransitionComplete));

				inTransition = true;
			}
		}

		private void CheckButtonLabelState(Text btnLabel) {
			// Parses labels such as "$5.00" as currency with a "$" symbol. Single.Parse throws if
			// a label is not in that form.
			Boolean isAffordable = (Single.Parse(btnLabel.text, NumberStyles.Currency, new NumberFormatInfo { CurrencySymbol = "$" }) <= PersistentSingleton<TorvaDorManager>.Instance.account.balances.availableGameplayBalance);

			// Labels keep the gray tint: full alpha when the amount is within the balance, 0.3
			// when it is not.
			btnLabel.color = new Color(gray.r, gray.g, gray.b, (isAffordable ? 1.0f : 0.3f));
		}

		private void SetCustomContainerImage(Boolean isInset) {
			// False styles the custom value like a selected preset (non-interactable and green).
			// True makes it pressable and gray.
			customWagerImage.interactable = isInset;

			customWagerImage.transform.GetChild(0).GetComponent<Text>().color = (isInset ? gray : green);
		}

		private void OnTransitionComplete() {
			inTransition = false;
		}

		private void OnAlphaComplete() {
			// Runs after every alpha tween but deactivates only when the fade ended fully
			// transparent, meaning the panel was being closed.
			if(overlay.graphic.color.a == 0.0f) {
				gameObject.SetActive(false);
			}
		}
	}
}
