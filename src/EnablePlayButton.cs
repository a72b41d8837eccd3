/*
 * Keeps the attached Button interactable only while the current bet is nonzero, checking on enable
 * and then polling every frame.
 */
using UnityEngine.UI;

public class EnablePlayButton : UnityEngine.MonoBehaviour
{
	private Button button;
    private float lastBet;

    private void OnEnable()
    {
        if (button == null)
		{
			button = GetComponent<Button>();
		}

        float currentBet = GameManager.Instance.CurrentBet;
        EnableButton(currentBet != 0f);
        lastBet = currentBet;
    }

	private void Update()
	{
        if (button != null)
        {
            float currentBet = GameManager.Instance.CurrentBet;
            // The button is only touched when the bet differs from the one seen last.
            if (lastBet != currentBet)
            {
                EnableButton(currentBet != 0f);
                lastBet = currentBet;
            }
        }
	}

    void EnableButton(bool enabled)
	{
        button.interactable = enabled;
	}
}
