/*
 * Error popup: Escape or its button returns to the main menu unless the game is already there,
 * then plays the outro and tells GameManager that the popup closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTorvadorError : MonoBehaviour 
{
	public GUI3DPopFrontTransition transition;
	public Text decription;

	 // Update is called once per frame
	void Update ()
    {
        if (this.gameObject.activeSelf)
        {
    		 if(Input.GetKeyDown(KeyCode.Escape))
    		 {
    			UIGoToMainMenu();
    		 }		 
        }
	}

	public void UIGoToMainMenu()
	{
		if(GameManager.Instance.CurrentGameState != GameState.MAIN_MENU)
			GameManager.Instance.GoToMainMenu();

		Close ();
	}

    public void SetDescription(string text)
    {
        // A missing label or null text leaves the description as it is.
        if(decription != null && text != null)
            decription.text = text;
    }
	
	public void Close()
	{
		transition.StartOutroTransition();
		GameManager.Instance.OnCloseErrorPopup();
	}
}
