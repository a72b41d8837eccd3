/*
 * Collects a numeric code typed on an on-screen keypad and sends it to CheatConsoleServerManager
 * once it has at least MinimumLength digits. The append, delete and clear paths share CurrentCode
 * and IsFirstEntry, and each one rewrites CodeText and recomputes ButtonOk from the same length
 * rule. OnEnable resets the code each time the popup opens.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Utilities;


public class PopupCheatConsole : MonoBehaviour
{
	private const string DefaultValue = "0";
	public const int MinimumLength = 6;
	public Text	CodeText;
	public Button ButtonOk;
	public GUI3DPopFrontTransition	Transition;
	/// <summary>
	/// Starts as the placeholder "0"; IsFirstEntry marks that the shown digit is the placeholder,
	/// not input.
	/// </summary>
	string							CurrentCode = DefaultValue;
	bool							IsFirstEntry = true;

	void OnEnable()
	{
		ClearCodeText();		
	}

	void AppendNumberToCodeText( int value )
	{
		// The flag, not a comparison with "0", decides replacement, so a typed 0 is kept: pressing
		// 0 then 5 gives "0" then "05".
		if ( IsFirstEntry )
		{
			CurrentCode = value.ToString();
			IsFirstEntry = false;
		}
		else
		{
			CurrentCode += value.ToString();
		}

		if ( CodeText )
		{
			CodeText.text = CurrentCode;
		}

		if ( ButtonOk )
		{
			ButtonOk.interactable = ( CurrentCode.Length >= MinimumLength );
		}
	}

	void ClearCodeText()
	{
		CurrentCode = DefaultValue;

		if ( CodeText )
		{
			CodeText.text = CurrentCode;

			if ( ButtonOk )
			{
				ButtonOk.interactable = ( CurrentCode.Length >= MinimumLength );
			}
		}

		IsFirstEntry = true;
	}

	void DeleteLasNumber()
	{
		// A single character cannot be trimmed to empty, so it falls back to the placeholder: "12"
		// becomes "1", then "1" becomes "0" with IsFirstEntry set again.
		if ( CurrentCode.Length < 2 )
		{
			ClearCodeText();
		}
		else
		{
			CurrentCode = CurrentCode.Substring( 0, CurrentCode.Length - 1 );
			CodeText.text = CurrentCode;

			if ( ButtonOk )
			{
				ButtonOk.interactable = ( CurrentCode.Length >= MinimumLength );
			}
		}

	}
	void Update()
	{
		if ( gameObject.activeSelf )
		{
			// Escape is ignored while the result popup is open, leaving the key to that popup.
			bool valida1 = !GameManager.Instance.IsActivePopupCheatConsoleResult();
			if ( valida1 )
			{
				if ( Input.GetKeyUp(KeyCode.Escape) )
				{
					UIOnClose();
				}
			}
		}
	}

	#region UI Actions

	public void UIOnClick0()
	{
		AppendNumberToCodeText(0);
	}

	public void UIOnClick1()
	{
		AppendNumberToCodeText(1);
	}

	public void UIOnClick2()
	{
		AppendNumberToCodeText(2);
	}

	public void UIOnClick3()
	{
		AppendNumberToCodeText(3);
	}

	public void UIOnClick4()
	{
		AppendNumberToCodeText(4);
	}

	public void UIOnClick5()
	{
		AppendNumberToCodeText(5);
	}

	public void UIOnClick6()
	{
		AppendNumberToCodeText(6);
	}

	public void UIOnClick7()
	{
		AppendNumberToCodeText(7);
	}

	public void UIOnClick8()
	{
		AppendNumberToCodeText(8);
	}

	public void UIOnClick9()
	{
		AppendNumberToCodeText(9);
	}

	public void UIDelete()
	{
		DeleteLasNumber();
	}

	public void UIOK()
	{
		if ( CurrentCode.Length >= MinimumLength )
		{
			CheatConsoleServerManager.Instance.SendCode(CurrentCode);
		}
	}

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
