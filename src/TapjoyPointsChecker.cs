/*
 * Collects points waiting on the SolnoLioTapJoy balance and credits them to the player account.
 * CheckTapjoyPoints shows a processing indicator and queries the balance; a positive balance is
 * then spent in full and the same amount is added to SoftCurrency. Each step subscribes to the
 * next success and failure events and unsubscribes when they arrive. The caller's callback
 * receives the credited amount, or 0.
 */
using UnityEngine;

public class TapjoyPointsChecker : MonoBehaviorSingleton<TapjoyPointsChecker> {
	
    public delegate void CheckTapPoints(int points);
	
	public CheckTapPoints callback = null;

	/// <summary>
	/// Balance read by OnSuccess and credited in OnSpendSuccess.
	/// </summary>
	int count = 0;

	public bool ArePendingPayments()
	{
		return PlayerPrefs.GetInt("CheckTapjoy", 0) != 0;
	}
	
	public void CheckTapjoyPoints(CheckTapPoints cbk)
	{
		callback = cbk;
		
		SpendTapPoints();
	}
	
	void SpendTapPoints()
	{
		GameManager.Instance.ShowProcessing();
		
		GetTapPoints();
	}

	
	void GetTapPoints()
	{
        // Set before the request and cleared only after a zero balance or a finished spend.
        PlayerPrefs.SetInt("CheckTapjoy", 1);

        SolnoLioTapJoy.getTapPointsSucceeded += OnSuccess;
        SolnoLioTapJoy.getTapPointsFailed += OnError;

        SolnoLioTapJoy.Instance.GetTapPoints();
	}
	
	void OnSuccess(int value)
	{
        SolnoLioTapJoy.getTapPointsSucceeded -= OnSuccess;
        SolnoLioTapJoy.getTapPointsFailed -= OnError;
		
		if(value > 0)
		{
			count = value;

            SolnoLioTapJoy.spendTapPointsSucceeded += OnSpendSuccess;
            SolnoLioTapJoy.spendTapPointsFailed += OnError;

            SolnoLioTapJoy.Instance.SpendTapPoints(value);
		}
		else
		{	
			PlayerPrefs.SetInt("CheckTapjoy", 0);
			
			GameManager.Instance.CloseProcessing();
			
			if(callback != null)
				callback(0);
		}
	}
	
	void OnSpendSuccess(int value)
	{
        SolnoLioTapJoy.spendTapPointsSucceeded -= OnSpendSuccess;
        SolnoLioTapJoy.spendTapPointsFailed -= OnError;
		
		GameManager.Instance.CloseProcessing();
		
		if(count != 0)
		{
			// Credits the balance read earlier, not the value passed to this handler.
			PlayerAccount.Instance.SoftCurrency += count;
			
			PlayerAccount.Instance.Save();
			
			GameManager.Instance.ForceRefresh();

			SoundManager.PlaySound(SndId.SND_DEPOSIT_COINS);
		}
		
		PlayerPrefs.SetInt("CheckTapjoy", 0);
		
		if(callback != null)
			callback(count);
		
		count = 0;
	}
	
	/// <summary>
	/// Leaves the pending flag set, so ArePendingPayments stays true after a failure.
	/// </summary>
	void OnError()
	{
        SolnoLioTapJoy.getTapPointsSucceeded -= OnSuccess;
        SolnoLioTapJoy.getTapPointsFailed -= OnError;

        SolnoLioTapJoy.spendTapPointsSucceeded -= OnSpendSuccess;
        SolnoLioTapJoy.spendTapPointsFailed -= OnError;
		
		GameManager.Instance.CloseProcessing();
		
		if(callback != null)
			callback(0);
	}
}
