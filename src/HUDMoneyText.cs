/*
 * Singleton handle that passes screen-position queries and the value-increase animation to its
 * assigned MoneyText, doing nothing or returning zero when none is set.
 */
using UnityEngine;

public class HUDMoneyText : MonoBehaviorSingleton<HUDMoneyText>
{
    public MoneyText moneyText;

    public Vector3 GetScreenPos()
    {
        if (moneyText != null)
        {
            return moneyText.GetScreenPos();
        }
        return new Vector3();
    }

    public void IncreseValueEffect()
    {
        if (moneyText != null)
        {
            moneyText.IncreseValueEffect();
        }
    }
}
