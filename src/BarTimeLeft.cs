/*
 * Drives a UI Image's fill amount from a remaining-time ratio through a static call that reaches
 * the last instance to run Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarTimeLeft : MonoBehaviour
{
    private static BarTimeLeft instance;
    private Image image;
    // Use this for initialization
    void Start()
    {
        instance = this;
        image = this.GetComponent<Image>();
    }

    public static void SetValue(float tl, float total)
    {
        // Example: 3 seconds left of 12 gives a fill of 0.25.
        instance.image.fillAmount = tl / total;
    }
}
