/*
 * Offers coins for a rewarded video or the offer wall, each gated on an internet check that
 * otherwise shows the no-connection popup. Show must run first, since it fetches the
 * GUI3DTransition that Close uses, and it writes the point count into the prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class PopupFreeCoins : MonoBehaviour
{
	public Text 							CoinsTxt;
	public Button							ButtonWatchAd;
	public Button							ButtonOfferWall;
	public Button							ButtonClose;
	public Button							ButtonNo;
	private GUI3DTransition					transition;


	/// <summary>
	/// Listeners are added on enable and removed on disable so reopening the popup does not
	/// register them twice.
	/// </summary>
	void OnEnable()
	{
		ButtonWatchAd.onClick.AddListener(OnWatchAd);
		ButtonOfferWall.onClick.AddListener(OnOfferWall);
		ButtonClose.onClick.AddListener(OnClose);
		ButtonNo.onClick.AddListener(OnNo);
	}

	void OnDisable()
	{
		ButtonWatchAd.onClick.RemoveListener(OnWatchAd);
		ButtonOfferWall.onClick.RemoveListener(OnOfferWall);
		ButtonClose.onClick.RemoveListener(OnClose);
		ButtonNo.onClick.RemoveListener(OnNo);
	}

	void OnWatchAd()
	{
		if( GameManager.Instance.IsInternetConnectionAvailable() )
		{
			Close();
			TapjoyEventsManager.eventSentTapPointsEarned += OnEventSent;
			TapjoyEventsManager.SendEventAndShow("player_revive", null, null);
		}
		else
		{
			GameManager.Instance.ShowPopupNoInternetConnection();
		}
	}

	/// <summary>
	/// The handler unsubscribes itself so it reacts to one Tapjoy result per request; the ad-shown
	/// flag is reset whether or not coins were earned.
	/// </summary>
	void OnEventSent( bool shown, int points )
	{
		TapjoyEventsManager.eventSentTapPointsEarned -= OnEventSent;

		if( shown && points > 0 )
		{
			Close();
		}
		
		SolnoLioTapJoy.Instance.ResetWasAdShownFlag();
	}

	void OnOfferWall()
	{
		if( GameManager.Instance.IsInternetConnectionAvailable() )
		{
			Close();
			OfferWallManager.ShowOfferWall();
		}
		else
		{
			GameManager.Instance.ShowPopupNoInternetConnection();
		}
	}

	void OnClose()
	{	
		Close();
	}

	void OnNo()
	{	
		Close();
	}


	public void Show(int points)
	{		
		if (transition == null)
			transition = GetComponent<GUI3DTransition>();

		// For 50 points the text reads "WATCH A VIDEO AND EARN 50 COINS OR" followed by a new line
		// with "OPEN THE OFFER WALL.".
		CoinsTxt.text = "WATCH A VIDEO AND EARN " + points + " COINS OR\n";
		CoinsTxt.text +=  "OPEN THE OFFER WALL.";

		GameManager.Instance.CloseProcessing();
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
			Close();
		}
	}
	#endregion
}
