/*
 * Asks the player to turn on location and reports the choice through an optional callback given to
 * Show: true for OK, false for close, and the popup closes afterwards either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTurnOnLocation : MonoBehaviour 
{
	public delegate void OnClose(bool res);

	public Button OkButton;
	public Button CloseButton;
	private OnClose callback;
	
	private GUI3DTransition	transition;

	/// <summary>
	/// Listeners and the transition are set once here, so Close does not depend on Show having run.
	/// </summary>
	void Awake()
	{
		OkButton.onClick.AddListener(OnClickOk);
		CloseButton.onClick.AddListener( OnClickClose );

		transition = GetComponent<GUI3DTransition>();	
	}

	public void Show( OnClose cbk = null)
	{	
		callback = cbk;
		gameObject.SetActive(true);
	}

	#region UI Callbacks

	public void Close()
	{
		transition.BackgroundSetActive(false);
		transition.StartOutroTransition();
	}

	private void OnClickOk()
	{	
		if ( callback != null )
		{
			callback( true );
		}

		Close();
	}

	private void OnClickClose()
	{	
		if ( callback != null )
		{
			callback( false );
		}

		Close();
	}

	#endregion
}
