/*
 * Shows one value chosen by Type: wallet balances and the bet as dollars with two decimals, or
 * session soft cash, score, best score and soft currency as grouped whole numbers. It redraws on
 * enable and on every GameManager OnRefreshData until disabled. It also gives a screen point
 * beside itself and fires an Animator trigger for a value-increase effect, both reached through
 * HUDMoneyText.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour
{
    /// <summary>
    /// Unity stores a serialized enum field as its number, so inserting or reordering members
    /// changes which value objects already set up in scenes show.
    /// </summary>
    public enum MoneyType
    {
        GameWallet = 0,
        TotalWallet,
        CurrentBet,
        SoftCashWonSession,
        Score,
        SoftCurrency,
        MaxScore,
    }

    public MoneyText.MoneyType Type;
    private Text text;
    private Canvas canvas;

    /// <summary>
    /// Cached early because GetScreenPos projects through this canvas's worldCamera.
    /// </summary>
    private void Awake()
    {
        if (canvas == null)
        {
            canvas = GetComponentInParent<Canvas>();
        }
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
        // Without this, GameManager would keep calling SetMoney on this component after it is
        // disabled or destroyed.
        GameManager.Instance.OnRefreshData -= new System.Action(OnRefresh);
    }

    void OnRefresh()
    {
        SetMoney();
    }

    private void SetMoney()
    {
        float money = 0f;
        string prepend = "$";

        // A Type that matches none of these cases leaves the text unchanged.
        switch (Type)
        {
            case MoneyType.GameWallet:
                {
                    // With no account loaded yet, the text keeps whatever it showed before rather
                    // than showing zero.
                    if (GameManager.Instance.Account == null)
                    {
                        return;
                    }
                    money = GameManager.Instance.Account.balances.availableGameplayBalance;
                    text.text = prepend + money.ToString("0.00");
                }
                break;
            case MoneyType.TotalWallet:
                {
                    if (GameManager.Instance.Account == null)
                    {
                        return;
                    }
                    money = GameManager.Instance.Account.balances.availableCashBalance;
                    text.text = prepend + money.ToString("0.00");
                }
                break;
            case MoneyType.CurrentBet:
                {
                    if (GameManager.Instance.Account == null)
                    {
                        return;
                    }
                    money = GameManager.Instance.CurrentBet;
                    text.text = prepend + money.ToString("0.00");
                }
                break;
            case MoneyType.SoftCashWonSession:
                {
                    money = ScoreManager.Instance.SoftCashWonSession;
                    // N0 rounds to a whole number with the current culture's group separators, so
                    // 12345.6 shows as 12,346 under an English culture.
                    text.text = money.ToString("N0");
                }
                break;
            case MoneyType.Score:
                {
                    money = ScoreManager.Instance.Score;
                    text.text = money.ToString("N0");
                }
                break;
            case MoneyType.MaxScore:
                {
                    money = ScoreManager.Instance.GetMaxScoreForCurrentLevel();
                    text.text = money.ToString("N0");
                }
                break;
            case MoneyType.SoftCurrency:
                {
                    money = PlayerAccount.Instance.SoftCurrency;
                    text.text = money.ToString("N0");
                }
                break;
        }
    }

    public Vector3 GetScreenPos()
    {
        RectTransform t = GetComponent<RectTransform>();
        // Moves half the rect width right and half its height down from the transform position,
        // then projects that point through the canvas camera.
        Vector3 aux = new Vector3(t.position.x + t.rect.width / 2, t.position.y - t.rect.height / 2, t.position.z);
        return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, aux);
    }

    public void IncreseValueEffect()
    {
        // Needs an Animator on this same object with a trigger named IncreaseValueTrigger;
        // GetComponent returns null when no Animator is attached.
        GetComponent<Animator>().SetTrigger("IncreaseValueTrigger");
    }
}
