/*
 * Redeems codes typed by the player: SendCode shows a processing indicator and asks the server to
 * check the code, and the callback hides it, applies the returned item and count, and shows the
 * resulting message. The item ID is cast to CheatConsoleCode and resolved as coins, then a
 * character, then a skill. Every successful grant saves the player account and refreshes the game.
 * The enum values and their string forms are built once and cached.
 */
using torvaDor.Utilities;
using UnityEngine;

public class CheatConsoleServerManager : PersistentSingleton<CheatConsoleServerManager>
{
    CheatConsoleCode[] CheatConsoleCodes;
    string[] CheatConsoleCodesString;
    /// <summary>
    /// Message for the result popup, set by ApplyCheat and replaced with INVALID CODE when nothing
    /// was granted.
    /// </summary>
    string description;

    public string[] GetCheatConsoleCodesString()
    {
        // Called first so CheatConsoleCodes is filled before its length is used.
        GetCheatConsoleCodes();
        if (CheatConsoleCodesString == null || CheatConsoleCodesString.Length < 1)
        {
            CheatConsoleCodesString = new string[CheatConsoleCodes.Length];
            for (int i = 0; i < CheatConsoleCodes.Length; i++)
            {
                CheatConsoleCodesString[i] = CheatConsoleCodes[i].ToString();
            }
        }

        return CheatConsoleCodesString;
    }

    public CheatConsoleCode[] GetCheatConsoleCodes()
    {
        if (CheatConsoleCodes == null || CheatConsoleCodes.Length < 1)
        {
            CheatConsoleCodes = (CheatConsoleCode[])(System.Enum.GetValues(typeof(CheatConsoleCode)));
        }

        return CheatConsoleCodes;
    }

    public void SendCode(string code)
    {
        GameManager.Instance.ShowProcessing();
        PersistentSingleton<CheatConsoleServer>.Instance.GetCheat(code, getCheatRes);
    }

    void getCheatRes(bool res, string resStr, int itemId, int itemCount, long cheatId)
    {
        Debug.Log("res: " + res + " resStr: " + resStr + " itemId: " + itemId + " itemCount: " + itemCount + " cheatId: " + cheatId);
        GameManager.Instance.CloseProcessing();

        bool result = res;

        if (res)
        {
            // Only a positive server answer applies the item, with itemId taken as a
            // CheatConsoleCode value.
            result = ApplyCheat((CheatConsoleCode)itemId, itemCount);
        }

        if (!result)
        {
            description = "INVALID CODE";
        }

        GameManager.Instance.ActionShowPopupCheatConsoleResult(description);
    }

    bool ApplyCheat(CheatConsoleCode cheatConsoleCode, int count)
    {
        bool result = false;
        if (cheatConsoleCode == CheatConsoleCode.SOFT_CURRENCY)
        {
            PlayerAccount.Instance.SoftCurrency += count;
            Save();
            result = true;

            description = "YOU HAVE RECEIVED " + count + " COINS";
        }
        else
        {
            ShopItem shopItem = null;
            shopItem = MonoBehaviorSingleton<Shop>.Instance.GetItemByCheatConsoleCode(ShopItemType.CHARACTER, cheatConsoleCode);

            if (shopItem != null)
            {
                // An already owned character grants nothing, so result stays false and the popup
                // shows INVALID CODE.
                if(shopItem.CurrentPurchases < 1)
                {
                    shopItem.CurrentPurchases++;
                    Save();
                    result = true;
                }

                description = "YOU HAVE UNLOCKED " + shopItem.TitleText + " CHARACTER";
            }
            else
            {
                shopItem = MonoBehaviorSingleton<Shop>.Instance.GetItemByCheatConsoleCode(ShopItemType.SKILL, cheatConsoleCode);
                if (shopItem != null)
                {
                    if (shopItem.CurrentPurchases < shopItem.MaxPurchases)
                    {
                        shopItem.CurrentPurchases += count;
                    }

                    // Caps the level at one below MaxPurchases: with MaxPurchases 5,
                    // CurrentPurchases 3 and count 4 it becomes 7 and is set back to 4.
                    if (shopItem.CurrentPurchases >= shopItem.MaxPurchases && shopItem.CurrentPurchases != 1)
                    {
                        shopItem.CurrentPurchases = shopItem.MaxPurchases - 1;
                    }

                    // For the four listed keys the stored value is one above CurrentPurchases;
                    // other keys store it unchanged.
                    switch (shopItem.PlayerPrefsKey)
                    {
                        case "cs":
                        case "wg":
                        case "dl":
                        case "ek":
                           
                            PlayerAccount.Instance.SetValueByKey(shopItem.PlayerPrefsKey, (shopItem.CurrentPurchases + 1));
                            break;
                        default:
                            PlayerAccount.Instance.SetValueByKey(shopItem.PlayerPrefsKey, shopItem.CurrentPurchases);
                            break;
                    }
                    Save();
                    result = true;

                    description = "YOU HAVE UNLOCKED LEVEL " + shopItem.CurrentPurchases + " " + shopItem.TitleText + " SKILL";
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Persists the account, refreshes the game through GameManager and plays a sound.
    /// </summary>
    private void Save()
    {
        PlayerAccount.Instance.Save();
        GameManager.Instance.ForceRefresh();

        SoundManager.PlaySound((int)SndId.SND_PURCHASE);
    }
}
