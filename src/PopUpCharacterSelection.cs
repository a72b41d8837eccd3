/*
 * Character selection popup. While open it shows the currency bar and sends Escape to the main
 * menu, unless an info, not-enough-money or shop popup is over it. It closes itself once the game
 * leaves SELECT_CHARACTER, and Close plays the outro and hides the bar again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopUpCharacterSelection : MonoBehaviour
{
	public GUI3DPopFrontTransition transition;

    private static PopUpCharacterSelection instance;

    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance and is null before that.
    /// </summary>
    public static PopUpCharacterSelection Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

	public void OnEnable()
	{
        GameManager.Instance.BarCurrencySetActive(true);
	}

	// Update is called once per frame
	void Update () 
	{
        if (this.gameObject.activeSelf)
        {
            if (GameManager.Instance.CurrentGameState == GameState.SELECT_CHARACTER)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                   if (GameManager.Instance.IsActivePopupInfoCharacter() == false && GameManager.Instance.IsActivePopUpNotEnoughMoney() == false  && GameManager.Instance.IsActiveShop() == false)
                    {
                        UIGoToMainMenu();
                    }
                }
            }
            else
            {
                Close();
            }
        }
	}
	
	public void UIGoToMainMenu()
	{
		GameManager.Instance.GoToMainMenu();
		// GameManager changes state first, and then the outro starts.
		Close();
	}
	
	public void UIGoToPlay()
	{
		GameManager.Instance.UIOnCharacterSelected();
		Close();
	}
	
	public void Close()
	{
		transition.StartOutroTransition();
		GameManager.Instance.BarCurrencySetActive(false);
	}
}
