/*
 * Shows the token money earned in dollars, reading the running total on enable and then taking
 * each new total from TorvaDorTokenManager's pickup event. It also gives other code a screen point
 * beside this text, for effects aimed at it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarnedMoneyText : MonoBehaviour
{
    private Canvas canvas;
    private Text text;

    private void OnEnable()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }

        text.text = "$" + TorvaDorTokenManager.Instance.MoneyEarned.ToString("0.00");

        TorvaDorTokenManager.Instance.TokenPickupEvent += new TorvaDorTokenManager.TokenPickupDelegate(OnTokenPickup);

        if (canvas == null)
        {
            canvas = GetComponentInParent<Canvas>();
        }
    }

    private void OnDisable()
    {
        TorvaDorTokenManager.Instance.TokenPickupEvent -= new TorvaDorTokenManager.TokenPickupDelegate(OnTokenPickup);
    }

    private void OnTokenPickup(float tokenValue, float totalEarned)
    {
        text.text = "$" + totalEarned.ToString("0.00");
    }

    public Vector3 GetScreenPos()
    {
        RectTransform t = GetComponent<RectTransform>();
        // Moves half the rect width right and half its height down from the transform position,
        // then projects that point through the canvas camera.
        Vector3 aux = new Vector3(t.position.x + t.rect.width / 2, t.position.y - t.rect.height / 2, t.position.z);
        return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, aux);
    }
}
