/*
 * Popup for three shortfalls: currency, resurrects and TorvaDor money. Each Show method activates
 * the object, records the case in state, and fills in the title and description; it also picks
 * which of the shop and torvador buttons is shown. state then decides what closing does: for
 * resurrects the shop is closed too, and the shop button opens the resurrects page instead of the
 * coins page.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpNotEnoughMoney : MonoBehaviour
{
    public GameObject torvadorButton;
    public GameObject shopButton;
    public Text Title;
    public Text Description;

    /// <summary>
    /// Kept from the last currency event, and only UpdateInfoNotEnoughMoney reads it.
    /// </summary>
    private ShopCurrencyType CurrencyType;

    private PopUpNotEnoughMoneyState state;
    public GUI3DPopFrontTransition transition;

    /// <summary>
    /// Event handler; e must be an OnNotEnoughMoney, because the as-cast gives null for any other
    /// GameEvent.
    /// </summary>
    public void ShowNotEnoughMoney(object sender, GameEvent e)
    {
        this.gameObject.SetActive(true);
        state = PopUpNotEnoughMoneyState.CURRENCY;
        UpdateInfoNotEnoughMoney((e as OnNotEnoughMoney).CurrencyType);
    }

    public void ShowNotEnoughResurrects()
    {
        this.gameObject.SetActive(true);
        state = PopUpNotEnoughMoneyState.RESURRECTS;
        UpdateInfoNotEnoughResurrects();
    }

    public void ShowNotEnoughTorvaDorMoney()
    {
        this.gameObject.SetActive(true);
        state = PopUpNotEnoughMoneyState.TORVADOR_MONEY;
        UpdateInfoNotEnoughTorvaDorMoney();
    }

    void UpdateInfoNotEnoughMoney(ShopCurrencyType currencyType)
    {
        CurrencyType = currencyType;

        // Unity objects convert to false when unassigned, so each missing widget is skipped.
        if (Title)
        {
            // HARD gets its own wording, and every other currency type gets the coin texts.
            Title.text = (CurrencyType == ShopCurrencyType.HARD) ? "Not Enough HARD money" : "NOT ENOUGH COINS";
        }

        if (Description)
        {
            Description.text = (CurrencyType == ShopCurrencyType.HARD) ? "You don't have enough money" : "You don't have enough money.\nGet a pack of coins in our shop!";
        }

        if (shopButton)
        {
            shopButton.SetActive(true);
        }

        if (torvadorButton)
        {
            torvadorButton.SetActive(false);
        }
    }

    void UpdateInfoNotEnoughResurrects()
    {
        if (Title)
        {
            Title.text = "Not Enough Resurrect";
        }

        if (Description)
        {
            Description.text = "You don't have enough Resurrects.\nGet a pack of Resurects in our shop!";
        }

        if (shopButton)
        {
            shopButton.SetActive(true);
        }

        if (torvadorButton)
        {
            torvadorButton.SetActive(false);
        }
    }

    void UpdateInfoNotEnoughTorvaDorMoney()
    {
        if (Title)
        {
            Title.text = "Not Enough money";
        }

        if (Description)
        {
            Description.text = "You don't have enough money in your Wagers account\nPlease add more credit from your Cash Account to your Wagers account.";
        }

        // Only this case hides the shop button and shows the torvador one.
        if (shopButton)
        {
            shopButton.SetActive(false);
        }

        if (torvadorButton)
        {
            torvadorButton.SetActive(true);
        }
    }

    public void UIClose()
    {
        Close();

        // For a resurrect shortfall the shop is closed along with the popup, the same as Escape
        // does in Update.
        if (state == PopUpNotEnoughMoneyState.RESURRECTS)
        {
            GameManager.Instance.ActionCloseShop();
        }
    }

    public void UIOnGoToTorvaDorViewProfile()
    {
        Close();
        GameManager.Instance.UIOnGoToTorvaDorViewProfile();
    }

    public void UICloseAndGotoShopCoins()
    {
        Close();

        ShopState ss;
        bool gotoCurrencyAdded = true;

        // RESURRECTS opens the resurrects page with gotoCurrencyAdded false. CURRENCY and any
        // other state, TORVADOR_MONEY included, open the coins page with it true.
        switch (state)
        {
            case PopUpNotEnoughMoneyState.RESURRECTS:
                {
                    ss = ShopState.RESURRECTS;
                    gotoCurrencyAdded = false;
                    break;
                }

            case PopUpNotEnoughMoneyState.CURRENCY:
            default:
                {
                    ss = ShopState.COINS;
                    break;
                }
        }

        GameManager.Instance.ActionGoToShop(ss, gotoCurrencyAdded, ShopItemType.NONE, null);
    }

    public void Close()
    {
        transition.StartOutroTransition();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Close();

            if (state == PopUpNotEnoughMoneyState.RESURRECTS)
            {
                GameManager.Instance.ActionCloseShop();
            }
        }
    }
}
