/*
 * A static front for sending and showing offer events through SolnoLioTapJoy and crediting any
 * points they earn. With no network, or nothing to show, it raises eventSent and
 * eventSentTapPointsEarned(false, 0) at once, so listeners are not left waiting. Otherwise it
 * subscribes to tapPointsEarnedAfterEvent, which adds earned points to the account and then
 * notifies listeners. When points were earned, listeners are notified only after the earnings
 * popup closes.
 */
using UnityEngine;
using System;



public class TapjoyEventsManager{
	
	/// <summary>
	/// Points from the last credit, held until OnClose passes them to listeners.
	/// </summary>
	static int lastEarnedPoints = 0;
	
    public static event Action eventSent;
    public static event Action<bool, int> eventSentTapPointsEarned;
	
	public static void SendEvent(string eventName, string eventParam = null, ITapjoyEvent callback = null)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(eventSent != null)
				eventSent();
			
			if(eventSentTapPointsEarned != null)
				eventSentTapPointsEarned(false, 0);
			return;
		
		}
		
		SolnoLioTapJoy.Instance.SendEvent(eventName, eventParam, callback);
	}
	
	public static void ShowLastEvent()
	{
        if (Application.internetReachability == NetworkReachability.NotReachable 
            || !SolnoLioTapJoy.Instance.ContentAvailableToShow)
		{
			if(eventSent != null)
				eventSent();
			
			if(eventSentTapPointsEarned != null)
				eventSentTapPointsEarned(false, 0);
			
			return;
		}


        // Removing before adding keeps a single subscription however often this runs.
        SolnoLioTapJoy.tapPointsEarnedAfterEvent -= OnTapPointsEarnedAfterEvent;
        SolnoLioTapJoy.tapPointsEarnedAfterEvent += OnTapPointsEarnedAfterEvent;


		if(SolnoLioTapJoy.Instance.IsSending)
			GameManager.Instance.ShowProcessing();
		
		// Raises the pending-payment flag that TapjoyPointsChecker.ArePendingPayments reads.
		PlayerPrefs.SetInt("CheckTapjoy", 1);
		
		SolnoLioTapJoy.Instance.ShowLastEvent();
	}
	
	public static void SendEventAndShow(string eventName, string eventParam = null, ITapjoyEvent callback = null)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(eventSent != null)
				eventSent();
			
			if(eventSentTapPointsEarned != null)
				eventSentTapPointsEarned(false, 0);
			return;
		
		}

        SolnoLioTapJoy.tapPointsEarnedAfterEvent -= OnTapPointsEarnedAfterEvent;
        SolnoLioTapJoy.tapPointsEarnedAfterEvent += OnTapPointsEarnedAfterEvent;


		GameManager.Instance.ShowProcessing();
		
		SolnoLioTapJoy.Instance.SendEventAndShow(eventName, eventParam, callback);
	}

    static void OnTapPointsEarnedAfterEvent(int points)
    {
		GameManager.Instance.CloseProcessing();

		// The handler removes itself, so it handles one earnings report per subscription.
		SolnoLioTapJoy.tapPointsEarnedAfterEvent -= OnTapPointsEarnedAfterEvent;

		if(points > 0)
		{
			PlayerAccount.Instance.SoftCurrency += points;
			
			GameManager.Instance.ForceRefresh();

			SoundManager.PlaySound(SndId.SND_DEPOSIT_COINS);

			PlayerAccount.Instance.Save();
			
			lastEarnedPoints = points;
			
			// Listeners are told only when the popup closes, through OnClose.
			GameManager.Instance.ShowPopupTapjoyEarnings(points, OnClose );
		}
		else
		{
			lastEarnedPoints = 0;
			
			if(eventSent != null)
				eventSent();
			
			if(eventSentTapPointsEarned != null)
                eventSentTapPointsEarned(SolnoLioTapJoy.Instance.WasAdShown, points);
		}
	}
	
	static void OnClose()
	{
		if(eventSent != null)
			eventSent();
		
		if(eventSentTapPointsEarned != null)
            eventSentTapPointsEarned(SolnoLioTapJoy.Instance.WasAdShown, lastEarnedPoints);
		
		lastEarnedPoints = 0;
	}
}
