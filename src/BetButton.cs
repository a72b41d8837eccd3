/*
 * On click, sets the bet to a fixed inspector amount, or logs an error instead when that amount
 * isn't positive.
 */
using UnityEngine;

public class BetButton : MonoBehaviour
{
    public float FixedAmount = 0.0f;

    public void OnClick()
    {
        if (FixedAmount > 0.0f)
        {
            GameManager.Instance.Bet(FixedAmount);
        }
        else
        {
            Debug.LogError("FixedAmount = 0!");
        }
    }
}
