/*
 * Revive prompt that offers a revive for free, for game coins, for money, or by watching an ad,
 * and counts down ten seconds before declining on its own. isEnable gates both the countdown and
 * the automatic decline; it is cleared while an ad plays and on Close, and set again by
 * OnEventSent. Declining leads to RevealTokens in money mode and to ShowResults otherwise, and
 * each revive path closes the popup and fades the in-game music back in.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopUpRevivePlay : MonoBehaviour
{
	public bool isForMoney = false;
	public Text TimeLeftText;
	public Button ReviveForAd;
	private float TimeLeft = 0;
	private bool isEnable = false;
	
	public GUI3DPopFrontTransition transition;


    /// <summary> implementation for watch an ad </summary>
    private void OnEventSent(bool shown, int points)
    {
        isEnable = true;
    	TapjoyEventsManager.eventSentTapPointsEarned -= OnEventSent;
    	Debug.Log("WasShown: " + shown);
    	if(!shown)
    	{
    		if(points > 0)
    		{
    			Revive();
    		}
    	}
    	else
    	{
    		// A shown ad uses up the ad revive: FirstRevive goes false and the button is disabled,
    		// and OnEnable checks the same flag next time.
    		GameManager.Instance.LastTimeRevive = Time.time;
    		GameManager.Instance.FirstRevive = false;
    		ReviveForAd.interactable = false;
    		Revive();
    	}
    	
    	SolnoLioTapJoy.Instance.ResetWasAdShownFlag();
    }

    /// <summary> revive </summary>
    private void Revive()
    {
    	GameManager.Instance.ReviveForWatchVideoAd();
    	Close();
		SoundManager.FadeOutAll(0.5f, onReviveMusicFinish);
    }

	public Text textReviveButton;
    public Text labelReviveButton;

	void OnEnable()
	{
        if(GameManager.Instance == null)
            Debug.LogError("GameManager.Instance is null");

        if (ReviveForAd != null)
        {
            // The ad button is usable only with a network connection and while FirstRevive is
            // still true.
            if ((Application.internetReachability == NetworkReachability.NotReachable) || (!GameManager.Instance.FirstRevive))
            {
                ReviveForAd.interactable = false;
            }
            else
            {
                ReviveForAd.interactable = true;
            }
        }

		GameManager.Instance.BarCurrencySetActive(true);
    	TimeLeft = 10;
        isEnable = true;
		string txt = string.Empty;

		// A free revive takes priority over the other costs; otherwise money mode shows the
		// torvador cost and the default shows the coin cost.
		if(ScoreManager.Instance.CanReviveForFree())
		{
            if(isForMoney) 
            {
                if(labelReviveButton != null)
                    labelReviveButton.text = "REVIVE FOR";
            }

            txt ="FREE";
    	}
    	else if(isForMoney == true)
		{
            if(labelReviveButton != null)
                labelReviveButton.text = "BET AGAIN TO REVIVE";

            txt =  "$ " + GameManager.Instance.ReviveCostTorvador;
		}
		else
		{
			txt = (ScoreManager.Instance.GetReviveCostByGameCoins()).ToString();
		}

        textReviveButton.text = txt;

		SoundManager.FadeOutAll(0.5f, onInGameMusicFinish);
	}

    private void onInGameMusicFinish()
    {
        SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_CONTINUE);
    }

    private void onReviveMusicFinish()
    {
        SoundManager.FadeInMusic((int)SndIdJack.SND_MUSIC_IN_GAME, 1f, null);
    }

    void Update() 
    {
        // While another popup is over this one, the countdown is held at 10 seconds.
        if (GameManager.Instance.IsActiveShop() || GameManager.Instance.IsActivePopUpNotEnoughMoney() || GameManager.Instance.IsActivePopupTapjoyEarnings()) // If shop is visible don't do nothing
        {
            TimeLeft = 10;
            return;
        }

		if(GameManager.Instance.IsActiveShop() == false)
		{
			if(GameManager.Instance.CurrentGameState == GameState.REVIVE_PLAY_FOR_FREE || GameManager.Instance.CurrentGameState == GameState.REVIVE_PLAY_FOR_MONEY)
			{
				if(Input.GetKeyUp(KeyCode.Escape))
				{
					OnClickNo();
				}
			}
			else
			{
				Close ();
			}
		}
		else
		{
			Close();
		}

		// The timer only runs while isEnable is set, and Convert.ToInt32 rounds, so 9.6 shows as
		// 10 and 9.4 shows as 9.
		if(TimeLeft > 0)
		{
            if (isEnable)
            {
                TimeLeft -= Time.unscaledDeltaTime;
            }
            TimeLeftText.text = string.Format("{0}", System.Convert.ToInt32(TimeLeft)); 
		}
		else
		{
        	// Reaching zero declines only once, because OnClickNo calls Close, which clears
        	// isEnable.
        	if(isEnable)
            {
                OnClickNo();
            }
		}
    }
	
	public void OnClickNo()
	{
		Close();
		if(isForMoney)
		{
			GameManager.Instance.RevealTokens();
		}
		else
		{
			GameManager.Instance.ShowResults();
		}
	}
	
	public void OnClickRevive()
	{
		bool didRevive = false;
		if(isForMoney)
		{
			didRevive = GameManager.Instance.RevivePlay4Money();
		}
		else
		{
			didRevive = GameManager.Instance.RevivePlay4Free();
		}
		
		// The popup stays open when the GameManager call refuses the revive.
		if(didRevive)
		{
			Close();
			SoundManager.FadeOutAll(0.5f, onReviveMusicFinish);
		}
	}

	public void OnClickReviveAd()
	{
		Debug.Log("OnClickReviveAd");
		if(!Application.isEditor)
		{
            isEnable = false;
			// Removing before adding keeps a single subscription across repeated taps.
			TapjoyEventsManager.eventSentTapPointsEarned -= OnEventSent;
			TapjoyEventsManager.eventSentTapPointsEarned += OnEventSent;
			TapjoyEventsManager.SendEventAndShow("player_revive", null, null);
		}
	}
	
	public void Close()
	{
        isEnable = false;
		transition.StartOutroTransition();
		transition.BackgroundSetActive(false);
		GameManager.Instance.BarCurrencySetActive(false);
	}
}
