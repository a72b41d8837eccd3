/*
 * Raises or lowers the current bet by a step that depends on the bracket in BetRanges holding the
 * bet, taking the step from BetAmountByRange.
 */
using UnityEngine;

public class AddSubBetButton : MonoBehaviour
{

    public bool Subtract;
    float[] BetAmountByRange = new float[] { 0.25f, 1.0f, 2.0f, 10.0f, 0.0f };
    float[] BetRanges = new float[] { 0.0f, 3.0f, 20.0f, 50.0f, 100.0f };

    public void OnClick()
    {
        float betAmount = GetBet();

        if (Subtract)
        {
            betAmount = -betAmount;
        }

        if (betAmount > 0f || GameManager.Instance.CurrentBet > 0f)
        {
            GameManager.Instance.Bet(GameManager.Instance.CurrentBet + betAmount);
        }
    }

    float GetBet()
    {
        return BetAmountByRange[GetBetIndex(GameManager.Instance.CurrentBet)];
    }

    /// <summary>
    /// Example: a bet of 5 first meets 20, giving index 1 and a step of 1.0. Subtracting at exactly
    /// 3 gives index 0 and a step of 0.25. From 100 up the step is 0.
    /// </summary>
    int GetBetIndex(float value)
    {
        for (int i = 0; i < BetRanges.Length; i++)
        {
            if ((Subtract && BetRanges[i] == value) || BetRanges[i] > value)
            {
                return Mathf.Max(0, i - 1);
            }
        }
        return BetRanges.Length - 1;
    }
}
