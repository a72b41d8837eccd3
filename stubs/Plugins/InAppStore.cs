// Stand-in for the app store's billing plug-in beneath SolnoLioInApp (Google Play In-app Billing on Android, the App Store on iOS).
// No store can be had here, so no purchase is ever paid: every purchase ends, on the next frame, through the cancel callback,
// as when the user backs out of the store's payment sheet.
using UnityEngine;

public class InAppStore
{
	public virtual void Init(string publicKey)
	{
	}

	public virtual void Purchase(string productId, int quantity, ISolnoLioInAppOnSuccess onSuccess, ISolnoLioInAppOnError onError, ISolnoLioInAppOnError onCancel)
	{
		Debug.Log("[Store] purchase of " + productId + " cancelled: no store here");
		PluginCallbacks.Post(delegate
		{
			onCancel("Purchase cancelled");
		});
	}

	public virtual void Shutdown()
	{
	}
}
