/*
 * Displays a result text in a popup; closing by button or Escape plays the outro and returns to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;


public class PopupCheatConsoleResult : MonoBehaviour
{
	public Text 					decription;
	public GUI3DPopFrontTransition	Transition;

	public void Show( string descriptionStr )
	{
		if ( decription )
		{
			decription.text = descriptionStr;
		}

		gameObject.SetActive( true );
	}

	void Update()
	{
		if ( gameObject.activeSelf )
		{
			if ( Input.GetKeyUp(KeyCode.Escape) )
			{
				UIOnClose();
			}
		}
	}

	#region UI Actions

	public void UIOnClose()
	{
		Close();
	}

	#endregion


	void Close()
	{
		Transition.StartOutroTransition();
		GameManager.Instance.GoToMainMenu();
	}
}
