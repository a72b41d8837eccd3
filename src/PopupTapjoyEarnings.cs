/*
 * Announces coins earned, so 120 becomes "120 Coins", fetching the transition lazily on the first
 * Show. Escape goes through GameManager.ClosePopupTapjoyEarnings instead of calling Close
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupTapjoyEarnings : MonoBehaviour 
{
	public Text 							CoinsTxt;
	private GUI3DTransition					transition;

	public void Show(int points)
	{
		if (transition == null)
			transition = GetComponent<GUI3DTransition>();

		CoinsTxt.text =  points + " Coins"; 
		gameObject.SetActive(true);
		transition.StartIntroTransition();
	}

	#region UI Actions
	public void Close()
	{
		transition.BackgroundSetActive(false);
		transition.StartOutroTransition();
	}


	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameManager.Instance.ClosePopupTapjoyEarnings();
		}
	}
	#endregion
}
