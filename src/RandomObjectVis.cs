/*
 * Hides its GameObject once at start when a random draw from 0 to 1 exceeds visibilityProb.
 */
using UnityEngine;

public class RandomObjectVis : MonoBehaviour
{
    public float visibilityProb = 1;

    // Start is called before the first frame update
    void Start()
    {
        RandomizeVisibility();
    }

    private void RandomizeVisibility()
    {
        if (Random.Range(0.0f, 1.0f) > visibilityProb)
        {
            gameObject.SetActive(false);
        }
    }
}
