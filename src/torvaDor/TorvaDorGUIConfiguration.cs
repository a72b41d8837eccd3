using UnityEngine;

namespace torvaDor {
	[System.Serializable]
	public class AutoUpdateAccountConfiguration {
		// automatically attempt to update the user's account when the app loses/regains focus
		public bool OnAppReopen = true;
		// automatically attempt to update the user's data when a new token is played
		public bool OnPlayToken = true;
		// automatically attempt to update the user's data when a token is revealed
		public bool OnRevealToken = true;
		// automatically attempt to update the user's data when a token is canceled
		public bool OnCancelToken = true;
	}

	[System.Serializable]
	public class TorvaDorGUIConfiguration {
		public const int SORTING_ORDER_OFFSET_WAGER_PANEL = 1;
		public const int SORTING_ORDER_OFFSET_EDITOR_INTERFACE_PANEL = 2;
		public const int SORTING_ORDER_OFFSET_LOCATION_LOCK_PANEL = 3;
		public int sortingOrder = 1000;
		public WagerPanelConfiguration wagerPanel;
		public LocationLockedPanelConfiguration locationLockedPanel;
	}

	[System.Serializable]
	public class WagerPanelConfiguration {
		public bool rememberLastWager = false;
		public bool singleStepWagering = false;
		public float defaultWagerValue = 0.25F;
		public string customPlayButtonText = string.Empty;
	}

	[System.Serializable]
	public class LocationLockedPanelConfiguration {
		public string backgroundImageResource = "torvaDor Location Locked Background";
	}


}
