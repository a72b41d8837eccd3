/*
 * Fills a resurrect item row and handles both the buy and ad buttons. Each asks the shop to buy
 * the item or show a not-enough-money popup. After a successful buy in one of the two revive
 * states, it closes the shop and calls a revive method on the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResurectsShopItem : ScrollListItem<ShopItem>  
{

	public Image icon;
	public GameObject buttonBuy;
	public Text titleText;
	public Text currencyText;
	public GameObject buttonAdd; 

	protected override void OnInitialize()
	{
		if(currencyText)
		{
			// The cost is shown as a bare number with no prefix.
			currencyText.text = data.CurrencyCost.ToString();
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

		// Ad items show only the ad button; other items show only the buy button.
		if(buttonBuy) buttonBuy.SetActive(!data.IsAdItem);
	}

	public void UIOnAdResurects() {
		Debug.Log("ResurectsShopItem.UIOnAdResurects() Cliked id:" + data.Id);
		TryBuyAndPlay();
	}

	public void UIOnBuyResurects() {
		TryBuyAndPlay();
	}

	private void TryBuyAndPlay()
	{
		if (data != null)
		{
			bool l_buy = MonoBehaviorSingleton<Shop>.Instance.TryBuyItemOrShowPopUpNotEnoughMoney(data);

			if (l_buy)
			{
				// The follow-up runs only in the two revive states; in any other state the
				// purchase completes with no further action.
				if(GameManager.Instance.CurrentGameState == GameState.REVIVE_PLAY_FOR_FREE
				   || GameManager.Instance.CurrentGameState == GameState.REVIVE_PLAY_FOR_MONEY)
				{
					GameManager.Instance.ActionCloseShop();

					// The state is read again after ActionCloseShop, so this choice follows
					// whatever state closing the shop leaves behind.
					if (GameManager.Instance.CurrentGameState == GameState.REVIVE_PLAY_FOR_FREE)
					{
						GameManager.Instance.RevivePlay4Money();
					}
					else if (GameManager.Instance.CurrentGameState == GameState.REVIVE_PLAY_FOR_MONEY)
					{
						GameManager.Instance.RevivePlay4Free();
					}
				}
			}
		} 
	}

	public void Update()
	{
	}
}
