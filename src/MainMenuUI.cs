using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
    /// <summary> Set torvador button to on/off if the player has not a valid account</summary>
    public GameObject StartButtonsTorvaDor;
    public GameObject StartButtons;

    // Use this for initialization
    void Start()
    {
        if (StartButtonsTorvaDor != null)
        {
            StartButtonsTorvaDor.SetActive(PlayerAccount.Instance.IsTorvaDorAvailable);
        }

        if (StartButtons != null)
        {
            StartButtons.SetActive(!PlayerAccount.Instance.IsTorvaDorAvailable);
        }

        GameManager.Instance.OnRefreshData += OnRefreshData;
    }

    private void OnRefreshData()
    {
        if (StartButtonsTorvaDor != null)
        {
            StartButtonsTorvaDor.SetActive(PlayerAccount.Instance.IsTorvaDorAvailable);
        }

        if (StartButtons != null)
        {
            StartButtons.SetActive(!PlayerAccount.Instance.IsTorvaDorAvailable);
        }
    }
}
