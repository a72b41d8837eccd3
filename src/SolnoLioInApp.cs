/*
 * The game's in-app billing wrapper: one instance that hands Init, Buy and Shutdown to the app store's billing plug-in
 * (Store). A purchase ends through exactly one of the three callbacks that Buy takes: success with the product id, the
 * store's receipt and the quantity; error; or cancel.
 */
using UnityEngine;

public class SolnoLioInApp
{
	static SolnoLioInApp instance = null;

	public static SolnoLioInApp Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SolnoLioInApp();
			}

			return instance;
		}
	}

	/// <summary>
	/// The app store's billing plug-in.
	/// </summary>
	public InAppStore Store = new InAppStore();

	public void Init(string androidKey)
	{
		Store.Init(androidKey);
	}

	public void Buy(string productId, int quantity, ISolnoLioInAppOnSuccess onSuccess, ISolnoLioInAppOnError onError, ISolnoLioInAppOnError onCancel)
	{
		Store.Purchase(productId, quantity, onSuccess, onError, onCancel);
	}

	public void Shutdown()
	{
		Store.Shutdown();
	}
}
