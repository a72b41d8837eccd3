/*
 * Shows GameManager's current bet in dollars with two decimals, redrawing on enable and whenever
 * GameManager raises OnRefreshData.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentBetText : MonoBehaviour
{
    private Text text;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        GameManager.Instance.OnRefreshData += new System.Action(OnRefresh);
        if (text == null)
        {
            text = GetComponent<Text>();
        }

        SetMoney();
    }
    private void OnDisable()
    {
        // A new delegate for the same method and target compares equal, so this removes the
        // handler added in OnEnable.
        GameManager.Instance.OnRefreshData -= new System.Action(OnRefresh);
    }

    void OnRefresh()
    {
        SetMoney();
    }

    private void SetMoney()
    {
        float money = GameManager.Instance.CurrentBet;
        text.text = "$" + money.ToString("0.00");
    }
}
