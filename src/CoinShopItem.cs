/*
 * Fills a coin pack row from a ShopItem: price text, icon, title and which of the buy, free and ad
 * buttons show. It also routes clicks: the free pack opens the free-coins popup when online or a
 * no-connection popup otherwise, and any other pack goes to the shop's in-app purchase call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinShopItem : ScrollListItem<ShopItem>  
{

	public Image icon;
	public GameObject buttonBuy;
	public GameObject buttonFree;
	public Text titleText;
	public Text currencyText;
	public GameObject buttonAdd; 

	protected override void OnInitialize()
	{
		if(currencyText)
		{
			// Without custom cost text the price is built from the cost, e.g. cost 2 shows "$ 2".
			if(string.IsNullOrEmpty(data.CustomTextCost))
			{
				currencyText.text = "$ "+data.CurrencyCost;
			}
			else 
			{
				currencyText.text = data.CustomTextCost;
			}
		}

		if(icon)
		{
			icon.sprite = MonoBehaviorSingleton<Shop>.Instance.LoadSprite(data);
		}

		if(titleText)
		{
			titleText.text = data.TitleText;
		}

		if( buttonAdd ) {
			buttonAdd.SetActive( data.IsAdItem );
		}

		// A positive cost shows the buy button unless it is an ad item, and a zero cost shows only
		// the free button; a negative cost matches neither branch and leaves both buttons as they
		// were.
		if( data.CurrencyCost > 0 )
		{
			if(buttonBuy) buttonBuy.SetActive(!data.IsAdItem);
			if(buttonFree) buttonFree.SetActive(false);
		}

		if( data.CurrencyCost == 0)
		{
			if(buttonBuy) buttonBuy.SetActive(false);
			if(buttonFree) buttonFree.SetActive(true);
		}
	}

	public void UIOnAdCoins() {
		Debug.LogError("ResurectsShopItem.UIOnAdResurects() Cliked id:" + data.Id);
	}

	public void UIOnBuyCoins() {
		TryBuyAndBack();
	}

	public void UIOnBuyCoinsOrFree()
	{
		SoundManager. PlaySound<SndId> ( SndId.SND_CLICK );

		// string.Compare returns 0 only for an exact match, so only that id takes the free-coins
		// path.
		if(string.Compare(this.data.Id,"PackxFree") == 0)
		{
			if(GameManager.Instance.IsInternetConnectionAvailable())
			{
				GameManager.Instance.ShowPopupFreeCoins();
			}
			else
			{
				GameManager.Instance.ShowPopupNoInternetConnection();
			}
		}
		else
		{
			UIOnBuyCoins();
		}
	}

	public void UIOnOfferWall() {

	}

	private void TryBuyAndBack()
	{
			if (data != null)
			{
					MonoBehaviorSingleton<Shop>.Instance.TryBuyItemInApps(data);
			} 
	}
}
