/*
 * Plays the click sound when the pointer clicks this object and its Toggle is interactable; the
 * Toggle is looked up in Awake, and with no Toggle nothing plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToggleFeedBackSound : MonoBehaviour, IPointerClickHandler
{
    private Toggle toggle;

    void Awake()
    {
        if (toggle == null)
        {
            toggle = gameObject.GetComponent<Toggle>();
        }
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData data)
    {
        if (toggle != null && toggle.IsInteractable())
        {
            SoundManager.PlaySound(SndId.SND_CLICK);
        }
    }

    #endregion

}
