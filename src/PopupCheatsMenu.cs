/*
 * A developer cheats popup whose buttons edit the saved PlayerAccount directly. They grant or
 * clear soft currency, toggle god mode and location validation, reset skills, characters, best
 * scores or everything, and unlock levels. Most handlers change the account, call Save, then call
 * GameManager.ForceRefresh so bound money texts redraw. The currency bar is shown while the popup
 * is enabled and hidden again by Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCheatsMenu : MonoBehaviour {

    public Text TorvaDorLocalization;
    public GUI3DPopFrontTransition transition;
    public Text modeGodButtonText;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {
        GameManager.Instance.BarCurrencySetActive(true);
        UpdateLocalization();
    }

    public void UIGet1KCoins()
    {
        PlayerAccount.Instance.SoftCurrency += 1000;
        PlayerAccount.Instance.Save();
        GameManager.Instance.ForceRefresh();
    }

    public void UIGet10KCoins()
    {
        PlayerAccount.Instance.SoftCurrency += 10000;
        PlayerAccount.Instance.Save();
        GameManager.Instance.ForceRefresh();
    }

    public void UIGet100KCoins()
    {
        PlayerAccount.Instance.SoftCurrency += 100000;
        PlayerAccount.Instance.Save();
        GameManager.Instance.ForceRefresh();
    }

    /// <summary>
    /// Sets the balance to zero outright rather than subtracting, so any amount is cleared.
    /// </summary>
    public void UIDellAllCoinsCoins()
    {
        PlayerAccount.Instance.SoftCurrency = 0;
        PlayerAccount.Instance.Save();
        GameManager.Instance.ForceRefresh();
    }

    public void UIModGodSwtich()
    {
        // Unlike the other handlers, this one calls no Save; the label shows the new state, e.g.
        // GOD MODE: ON after turning it on.
        PlayerAccount.Instance.GodModeOn = !PlayerAccount.Instance.GodModeOn;

        string state = PlayerAccount.Instance.GodModeOn ? "ON" : "OFF";

        modeGodButtonText.text = string.Format("GOD MODE: {0}",state);
    }

    public void UIRemoveSKills()
    {
        // WallGrip, Drag, ClimbSpeed and EMP are set to 1, while the other skills go to 0.
        PlayerAccount.Instance.DoubleJumpLevel = 0;
        PlayerAccount.Instance.ChickenFlapsLevel = 0;
        PlayerAccount.Instance.MagnetLevel = 0;
        PlayerAccount.Instance.WallGripLevel = 1;
        PlayerAccount.Instance.DragLevel = 1;
        PlayerAccount.Instance.ClimbSpeedLevel = 1;
        PlayerAccount.Instance.FastRecoveryLevel = 0;
        PlayerAccount.Instance.LuckLevel = 0;
        PlayerAccount.Instance.EMPLevel = 1;
        PlayerAccount.Instance.DiveLevel = 0;

        // Shop skill items are reset as well as the levels, and a single Save follows both.
        Shop.Instance.ResetItems(ShopItemType.SKILL);
        PlayerAccount.Instance.Save();
    }

    public void UIRemoveChars()
    {
        Shop.Instance.ResetItems(ShopItemType.CHARACTER);
        // Selects the Jack skin after the character reset, and saves before
        // CharHelper.ReloadPlayer is called.
        PlayerAccount.Instance.CurrentCharacterSkin = "Jack";
        PlayerAccount.Instance.Save();
        CharHelper.ReloadPlayer();
    }

    public void UIUnlockAllLevels()
    {
        ScoreManager.Instance.UnlockLevels();
        PlayerAccount.Instance.Save();
    }

    public void UIPlayFirstUserFlow()
    {
        // Saved before Application.Quit so the flag is stored when the app exits; Application.Quit
        // does nothing in the editor.
        PlayerAccount.Instance.FirstUserFlow = true;
        PlayerAccount.Instance.Save();
        Application.Quit();
    }

    public void UIChangeLocalization()
    {
        PlayerAccount.Instance.TorvaDorLocalization = !PlayerAccount.Instance.TorvaDorLocalization;
        PlayerAccount.Instance.Save();
        UpdateLocalization();
    }

    void UpdateLocalization()
    {
        // Unity's object bool test is false for an unassigned or destroyed label, so the update is
        // skipped then.
        if(TorvaDorLocalization)
        {
            if(PlayerAccount.Instance.TorvaDorLocalization)
                TorvaDorLocalization.text = "VALIDATE LOCATION: ON";
            else
                TorvaDorLocalization.text = "VALIDATE LOCATION: OFF";
        }
    }

    public void UIResetHighscore()
    {
        // Zeroes the best score for every difficulty and returns to difficulty 0.
        for(int i=0;i<PlayerAccount.Instance.MaxScoresByDifficultyLevel.Length;i++)
        {
            PlayerAccount.Instance.MaxScoresByDifficultyLevel[i] = 0;
        }
        PlayerAccount.Instance.CurrentDifficultyLevel = 0;
        PlayerAccount.Instance.Save();
    }
    public void UIResetAll()
    {
        // The account is cleaned, every shop category is reset, then the account is loaded and
        // saved; only after that are the player, the money displays and the location label
        // refreshed.
        PlayerAccount.Instance.Clean();
        Shop.Instance.ResetItems(ShopItemType.CHARACTER);
        Shop.Instance.ResetItems(ShopItemType.COIN);
        Shop.Instance.ResetItems(ShopItemType.RESURRECT);
        Shop.Instance.ResetItems(ShopItemType.SKILL);

        PlayerAccount.Instance.Load();
        PlayerAccount.Instance.Save();
        CharHelper.ReloadPlayer();
        GameManager.Instance.ForceRefresh();
        UpdateLocalization();
    }

    public void UIClose()
    {
        // Goes to the main menu before starting the outro transition and hiding the currency bar.
        GameManager.Instance.GoToMainMenu();
        Close();
    }

    void Close()
    {
        transition.StartOutroTransition();
        GameManager.Instance.BarCurrencySetActive(false);
    }
}
