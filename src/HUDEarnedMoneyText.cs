/*
 * Singleton handle that passes screen-position queries to its assigned EarnedMoneyText, returning
 * the zero vector when none is assigned.
 */
using UnityEngine;

public class HUDEarnedMoneyText : MonoBehaviorSingleton<HUDEarnedMoneyText>
{
    public EarnedMoneyText earnedMoneyText;

    public Vector3 GetScreenPos()
    {
        if (earnedMoneyText != null)
        {
            return earnedMoneyText.GetScreenPos();
        }
        return new Vector3();
    }
}
