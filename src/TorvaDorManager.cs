/*
 * Wraps the torvaDor SDK singleton behind per-request callbacks and a timeout watch. Each public
 * request stores its callbacks in shared fields, restarts the timer, then calls the SDK. The SDK's
 * replies and events arrive in the handler methods, which stop the timer and forward to whatever
 * callbacks are stored. Because the fields are shared, a new request replaces the callbacks of one
 * still in flight. Update drives the cancel offer and the timeout while the timer runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using torvaDor;
using torvaDor.Data;
using torvaDor.Utilities;

public class TorvaDorManager : MonoBehaviour {
	
	//------------------------------------------------------
	// Events and Delegates
	// ------------------------------------------------------
	public delegate void OnLoginStatusChange(torvaDor.TorvaDorManager.LoginStatus status);
	public delegate void OnUpdateAccount(Account account);
	public delegate void OnError(string error);
	public delegate void OnPlayToken(Token[] tokens);
	public delegate void OnRevealTokensDlg();
	public delegate void OnCloseViewProfile();
	public delegate void OnOfferCancel();
	public delegate void OnTimeOut();
    public event OnUpdateAccount OnAutoUpdate;
	
	//------------------------------------------------------
	// Member Variables
	// ------------------------------------------------------
	private OnLoginStatusChange onLoginStatusChange;
	private OnError onError;
	private OnUpdateAccount onUpdateAccount;
	private OnPlayToken onPlayToken;
	private OnRevealTokensDlg onRevealTokens;
	private OnCloseViewProfile onCloseViewProfile;
	public OnOfferCancel onOfferCancel;
	public OnTimeOut onTimeOut;


    /// <summary>
    /// With the timer running, onOfferCancel fires once at 15 seconds and onTimeOut fires once at
    /// 60 seconds, after which the watch stops.
    /// </summary>
    private const float TIME_OUT = 60f;
    private const float TIME_OFFER_CANCEL = 15f;
		
	private bool checkForTimeOut;
	private bool offeredCancel;
	private float timer;
	private bool IsReviving;
	
	// Singleton Instance
	private static TorvaDorManager instance = null;
	public static TorvaDorManager Instance
    {
		get  
        {
			// Falls back to a scene search when read before Awake has run; Awake then sets it to
			// the newest instance.
			if (instance == null)
				instance = FindObjectOfType(typeof(TorvaDorManager)) as TorvaDorManager;
			return instance;
		}
	}
	
	// ------------------------------------------------------
	// Unity
	// ------------------------------------------------------
	void Awake()
    {
		instance = this; 
	}
	
	// Use this for initialization
	void Start () 
    {
		// SDK events are subscribed here and never removed; the network, malformed-token, server
		// and unknown error events all share one handler.
		torvaDor.TorvaDorManager.Instance.LoginStatusChanged += OnLoginStatusChanged;
		torvaDor.TorvaDorManager.Instance.NetworkErrorEvent += OnErrorMessageReceived;
		torvaDor.TorvaDorManager.Instance.LocationStatusChanged += OnLocationStatusChanged;
		torvaDor.TorvaDorManager.Instance.MalformedTokenErrorEvent += OnErrorMessageReceived;
		torvaDor.TorvaDorManager.Instance.ServerErrorEvent += OnErrorMessageReceived;
		torvaDor.TorvaDorManager.Instance.UnknownErrorEvent += OnErrorMessageReceived;
		torvaDor.TorvaDorManager.Instance.WebViewDisplayed += OnWebViewDisplayed;
	}
	
	void OnLocationStatusChanged (torvaDor.TorvaDorManager.LocationStatus locationStatus)
	{
		Debug.Log("LocationStatus: " + locationStatus);
	}
	
	// Update is called once per frame
	void Update () 
    {
		if (checkForTimeOut)
        {
			timer += Time.deltaTime;
			
			// offer the user a way to cancel the current operation
			// after a small amount of time so they're not asking
			// "How do I cancel this?" prior to realizing the connection 
			// is glitching.
			
			if (offeredCancel == false && timer >= TIME_OFFER_CANCEL)
            {
				// Set before the callback so the offer fires only once per timed request while
				// Update keeps running.
				offeredCancel = true;
				
				if (onOfferCancel != null)
					onOfferCancel();	
			}
						
			
			if(timer >= TIME_OUT)
            {
				// Timing out clears the timer but not the stored callbacks, so a late SDK reply
				// still reaches them.
				timer = 0f;
				checkForTimeOut = false;
				
				if (onTimeOut != null)
					onTimeOut();	
			}
		}
		else
        {
			timer = 0f;
		}			

	}
	
	// ------------------------------------------------------
	// Utility Classes
	// ------------------------------------------------------
	public bool IsLoggedIn
    {
		get 
        {
			return torvaDor.TorvaDorManager.Instance.loginStatus == torvaDor.TorvaDorManager.LoginStatus.LoggedIn;
		}
	}
	
	public void Login(OnLoginStatusChange onLoginStatusChange, OnError onError)
    {
		this.onLoginStatusChange = onLoginStatusChange;
		this.onError = onError;
		
		StartTimer();
		
		// When already logged in no SDK call is made; the current status is reported at once,
		// which stops the timer.
		if(IsLoggedIn == false)
        {
			torvaDor.TorvaDorManager.Instance.Login();
		}
		else
		{
			OnLoginStatusChanged(torvaDor.TorvaDorManager.Instance.loginStatus);
		}
		
	}
	
	public void Logout(OnLoginStatusChange onLoginStatusChange, OnError onError)
    {
		this.onLoginStatusChange = onLoginStatusChange;
		this.onError = onError;
		
		StartTimer();
		
		if(IsLoggedIn)
        {
			torvaDor.TorvaDorManager.Instance.Logout();
			// Also clears the local token queue, picked-up and revealed lists and session
			// earnings.
			TorvaDorTokenManager.Instance.Clear();
		}
		else
		{
			OnLoginStatusChanged(torvaDor.TorvaDorManager.Instance.loginStatus);
		}
	}
	
	public void UpdateAccount(OnUpdateAccount onUpdateAccount, OnError onError)
    {
		this.onUpdateAccount = onUpdateAccount;
		this.onError = onError;
		StartTimer();
		torvaDor.TorvaDorManager.Instance.UpdateAccount(OnAccountUpdate);
	}
	
	public void PlayToken(float amount, int tokenCount, OnPlayToken onPlayToken, OnError onError)
    {
        Debug.Log("PlayToken: " + amount + " - " + tokenCount);
		this.onError = onError;
		this.onPlayToken = onPlayToken;
		StartTimer();
        // The current date in short format goes with the request.
        torvaDor.TorvaDorManager.Instance.PlayToken(amount, tokenCount, OnTokenRequest, DateTime.Now.ToString("d"));
	}
	
	public void RevealTokens(Token[] tokens, OnRevealTokensDlg onRevealTokens, OnError onError)
    {
		this.onRevealTokens = onRevealTokens;
		this.onError = onError;
		Dictionary<string,string> revealTokens = new Dictionary<string, string>();
		// Null tokens are skipped; a repeated id makes Dictionary.Add throw before the SDK is
		// called.
		foreach(Token t in tokens)
        {
			if (t != null)
            {
				revealTokens.Add(t.id, "reveal");
			}
		}
		StartTimer();
		torvaDor.TorvaDorManager.Instance.RevealTokens(revealTokens, "You picked up a gem!", OnRevealTokens);
	}
	
	public void LoginStatusChangedCancel()
    {
		
	}
	
	public void ViewProfile(OnCloseViewProfile onCloseViewProfile)
    {
		// The timer is stopped rather than started, because the profile web view waits on the
		// user; OnWebViewDisplayed reports when it closes.
		StopTimer();
		this.onCloseViewProfile = onCloseViewProfile;
		torvaDor.TorvaDorManager.Instance.ViewProfile();
	}
	

	// ------------------------------------------------------
	// Handlers
	// ------------------------------------------------------
	void OnRevealTokens(string[] tokensRevealed, TorvaDorError error)
    {
        StopTimer();
		if (error != null)
        {
			if (onError != null)
            {
				onError(error.errorDescription);
			}
		}
        else
        {
			// Called with no null check, so RevealTokens must be given a callback.
			onRevealTokens();
		}
	}
	
	void StartTimer() 
    {
		checkForTimeOut = true;
		timer = 0f;
		offeredCancel = false;
	}
	
	void StopTimer()
    {
		checkForTimeOut = false;
		timer = 0f;
		offeredCancel = false;
	}
	
	void OnLoginStatusChanged(torvaDor.TorvaDorManager.LoginStatus loginStatus)
    {
		
		StopTimer();
		
		if (onLoginStatusChange != null)
        {
			onLoginStatusChange(loginStatus);
		}
	}
		
	void OnErrorMessageReceived(TorvaDorError error)
    {
		StopTimer();
		
		if (onError != null)
        {
			onError(error.errorDescription);
		}
	}
	
	void OnWebViewDisplayed(bool display)
    {
		StopTimer();
		
		// Only the hide event runs the close callback, which is then cleared so it fires once.
		if (display == false && onCloseViewProfile != null)
        {
			onCloseViewProfile();
			onCloseViewProfile = null;
		}
	}
	
	void OnTokenRequest(Token[] tokens, TorvaDorError error)
    {
		StopTimer();

		if (error != null)
        {
			if (onError != null)
            {
				onError.Invoke(error.errorDescription);
			}
		}
        else if (onPlayToken != null)
        {
			onPlayToken(tokens);
		}
		
		// Cleared after every token reply so a later error event or reply does not reach this
		// request's handlers.
		onError = null;
		onPlayToken = null;
	}
	
	void OnAccountUpdate(Account account, TorvaDorError error)
    {	
		StopTimer();

		if (error != null)
        {
			Debug.Log ("TorvaDor::OnAccountUpdate - error: " + error.errorDescription);
			if (onError != null)
            {
				onError(error.errorDescription);
			}
		}
        else 
        {	
			Debug.Log ("TorvaDor::OnAccountUpdate - update successful!");
            // OnAutoUpdate listeners hear every successful update, before the per-request
            // callback.
            if (OnAutoUpdate != null)
            {
                OnAutoUpdate(account);
            }
			if (onUpdateAccount != null)
            {
				onUpdateAccount(account);
			}
		}

		onUpdateAccount = null;
		onError = null;
	}
}
