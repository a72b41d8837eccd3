/*
 * Adds a click-sound listener to every Button in this object's hierarchy when it awakes, so one
 * component gives a whole panel audible feedback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsFeebackSound : MonoBehaviour
{
    void Awake()
    {
        // By default this includes this object itself and only active children.
        Button[] buttons = gameObject.GetComponentsInChildren<Button>();
        if (buttons != null)
        {
            foreach (Button button in buttons)
            {
                if (button != null)
                {
                    button.onClick.AddListener(() => { OnClick(); });
                }
            }
        }
    }

    void OnClick()
    {
        SoundManager.PlaySound(SndId.SND_CLICK);
    }
}
