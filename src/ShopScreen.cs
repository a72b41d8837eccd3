/*
 * Drives the shop screen: each category ShopState activates one panel, and DISABLE closes the
 * screen. A switch made while the shop is open goes through the outro transition. TryToSetStatus
 * stores NextShopState and starts the outro, and SetNextStatus later applies the stored state and
 * clears it. OnDisable resets everything and raises CloseEvent only when no next state is pending.
 * Back and Escape return to the previous state or close the shop through the game manager.
 */
using UnityEngine;

public class ShopScreen : MonoBehaviour 
{
	public delegate void OnClose();
	public event OnClose CloseEvent;

	public GameObject Categories;
	public GameObject Characters;
	public GameObject Skills;
    public GameObject Resurects;
	public GameObject Coins;

	/// <summary>
	/// True whenever the current state is not DISABLE; IsActivate returns it.
	/// </summary>
	private bool EnableShop;

	private ShopState CurrentShopState = ShopState.DISABLE;
	private ShopState PrevShopState = ShopState.DISABLE;
	public ShopState NextShopState = ShopState.DISABLE;

	/// <summary>
	/// DisableBackCategories clears this, and OnDisable sets it back to true. It decides whether
	/// Back from a panel entered after Coins goes to Categories or closes.
	/// </summary>
	private bool IsCategoriesEnable = true;


	public GUI3DPopFrontTransition transition;

	public void DisableBackCategories()
	{
		IsCategoriesEnable = false;
	}

	public ShopState GetCurrentSate()
	{
		return CurrentShopState;
	}

	public void Awake()
	{
		transition.SetBackgroundAutoDisable(false);
	}

	public void ActionGoToShopByCategory(ShopState shopType)
	{
		TryToSetStatus (shopType);
	}

	public void ActionGoToCategories()
	{
		TryToSetStatus (ShopState.CATEGORIES);
	}

	public void ActionGoToCharacters()
	{
		TryToSetStatus (ShopState.CHARACTERS);
	}

	public void ActionGoToSkills()
	{
		TryToSetStatus (ShopState.SKILLS);
	}

    public void ActionGoToResurects()
    {
		TryToSetStatus (ShopState.RESURRECTS);
    }

	public void ActionGoToCoins()
	{
		TryToSetStatus(ShopState.COINS);
	}

	public void ActionClose()
	{
		TryToSetStatus( ShopState.DISABLE);
	}

	private void TryToSetStatus(ShopState shopState)
	{
		// The switch is immediate only when the shop is closed and the target differs. For
		// example, closed then Skills shows Skills at once, while Skills then Coins stores COINS
		// and plays the outro.
		if ((CurrentShopState == ShopState.DISABLE) && (CurrentShopState != shopState)) 
		{
			SetStatus (shopState);
		} 
		else 
		{
			NextShopState = shopState;
			transition.StartOutroTransition();
		}
	}

	private void SetStatus(ShopState shopState)
	{
		PrevShopState = CurrentShopState;
		CurrentShopState = shopState;

		// A category state activates exactly one panel, and DISABLE turns them all off.
		Categories.SetActive(CurrentShopState == ShopState.CATEGORIES);
		Characters.SetActive(CurrentShopState == ShopState.CHARACTERS);  
		Skills.SetActive(CurrentShopState == ShopState.SKILLS);  
		Resurects.SetActive(CurrentShopState == ShopState.RESURRECTS);  
		Coins.SetActive(CurrentShopState == ShopState.COINS);

		EnableShop = (CurrentShopState != ShopState.DISABLE);

		if(EnableShop)
		{
			gameObject.SetActive(true);
		}
		else
		{
			// Leaving for DISABLE plays the outro instead of deactivating directly.
			transition.StartOutroTransition();
		}
	}

	public void SetNextStatus()
	{
		SetStatus(NextShopState);
		NextShopState = ShopState.DISABLE;
	}

	public void OnEnable()
	{
		GameManager.Instance.BarCurrencySetActive(true);
	}

	protected virtual void OnDisable()
	{
		// While a next state is pending, deactivation belongs to a switch, so state is kept and
		// CloseEvent is not raised.
		if( NextShopState == ShopState.DISABLE )
		{
			PrevShopState = ShopState.DISABLE;
			CurrentShopState = ShopState.DISABLE;
			NextShopState = ShopState.DISABLE;
			EnableShop = false;
			transition.BackgroundSetActive (false);
			IsCategoriesEnable = true;
			GameManager.Instance.BarCurrencySetActive(false);

			if(CloseEvent != null)
			{
				CloseEvent();
			}
		}
	}

	public void UIOnClickCategories() 
	{
		ActionGoToCategories ();
	}
	public void UIOnClickCharacters() 
	{
		ActionGoToCharacters ();
	}

	public void UIOnClickSkills() 
	{
		ActionGoToSkills();
	}

	public void UIOnClickResurects() 
	{
        ActionGoToResurects ();
	}

	public void UIOnClickCoins() 
	{
		ActionGoToCoins ();
	}

	public bool IsActivate()
	{
		return EnableShop;
	}

	public void ActionBack()
	{
		if (CurrentShopState != ShopState.DISABLE) 
		{
			// Back from Categories closes the whole shop through the game manager.
			if( CurrentShopState == ShopState.CATEGORIES )
			{
				GameManager.Instance.ActionCloseShop();
			}
			else if( PrevShopState != CurrentShopState ) 
			{

				// Coins is never a Back target: it becomes Categories, or DISABLE when categories
				// are turned off. For example, Coins then Skills then Back returns to Categories.
				if( PrevShopState == ShopState.COINS)
				{
					if (IsCategoriesEnable)
					{
						PrevShopState = ShopState.CATEGORIES;
					}
					else
					{
						PrevShopState = ShopState.DISABLE;
					}
				}

				TryToSetStatus( PrevShopState );
			}
			else 
			{
				// When the previous and current states are equal there is nothing to go back to,
				// so the shop closes.
				GameManager.Instance.ActionCloseShop();
			}
		}
	}

	private void Update()
	{
		if (CurrentShopState != ShopState.DISABLE) 
		{
			if( Input.GetKeyUp(KeyCode.Escape) )
			{
				// Escape acts as Back only when none of these game manager popups is open, so the
				// shop does not navigate underneath one.
				if(!GameManager.Instance.IsActivePopupNoInternetConnection() && !GameManager.Instance.IsActivePopUpNotEnoughMoney() &&
				   !GameManager.Instance.IsActivePopupFreeCoins() && !GameManager.Instance.IsActivePopupTapjoyEarnings())
				{
					ActionBack();
				}
			} 
		}
	}
}
