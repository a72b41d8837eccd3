/*
 * Wraps the Tapjoy plugin in one persistent component that connects with per-platform credentials,
 * re-raises every plugin callback through its own static events, and adds timeouts for balance
 * fetches and placement events. Awake picks credentials and subscribes the forwarders, Start
 * connects, and the first successful connect loads the balance into PendingEarnings. SendEvent
 * allows one event request at a time, tracked by sendingEvent and eventTimeSent. Update and the
 * ITapjoyEvent callbacks then show the content, keep it for ShowLastEvent, or finish the request.
 * Each finished request raises tapPointsEarnedAfterEvent with earningsByWatchingAd after a
 * completed video, or 0 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Solnolio tap joy.
/// </summary>
public class SolnoLioTapJoy : MonoBehaviour, ITapjoyEvent
{
	/// <summary>
	/// Assigned by Awake; Instance builds a new component while it is still null.
	/// </summary>
	static SolnoLioTapJoy instance = null;
	static public event Action connectCallSucceeded;
	static public event Action connectCallFailed;

	static public event Action<int> getTapPointsSucceeded;
	static public event Action getTapPointsFailed;

	static public event Action<int> spendTapPointsSucceeded;
	static public event Action spendTapPointsFailed;

	static public event Action awardTapPointsSucceeded;
	static public event Action awardTapPointsFailed;

	static public event Action<int> tapPointsEarned;

	static public event Action getFullScreenAdSucceeded;
	static public event Action getFullScreenAdFailed;

	static public event Action getDisplayAdSucceeded;
	static public event Action getDisplayAdFailed;

	static public event Action videoAdStarted;
	static public event Action videoAdFailed;
	static public event Action videoAdCompleted;

	static public event Action<TapjoyViewType> viewOpened;
	static public event Action<TapjoyViewType> viewClosed;
	
	/// <summary>
	/// Carries the points to grant once an event request ends: the video reward, or 0 after a
	/// timeout, failure, missing content or closed view.
	/// </summary>
	static public event Action<int> tapPointsEarnedAfterEvent;

	/// <summary>
	/// Used by Start and the parameterless connect; Awake replaces them on Android and iPhone, and
	/// other platforms keep these values.
	/// </summary>
	public string AppId;
	public string SecretKey;

	public string AppIdAndroid;
	public string SecretKeyAndroid;

	public string AppIdIPhone;
	public string SecretKeyIPhone;

	public string AppIdIPhoneTorvaDorDisabled;
	public string SecretKeyIPhoneTorvaDorDisabled;

	public bool EnableLogging;
	
	private bool isConnected = false;
	
	/// <summary>
	/// Latches false while the device reports no network, and stays false until the next successful
	/// connect.
	/// </summary>
	public bool IsConnected 
	{
		get 
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				isConnected = false;
			}
			
			return isConnected;
		}
	}
	

	/// <summary>
	/// Balance read once after the first successful connect; ResetPendingEarnings clears it after
	/// use.
	/// </summary>
	private int pendingEarnings = 0;
	
	public int PendingEarnings{get {return pendingEarnings;}}
	
	public void ResetPendingEarnings() { pendingEarnings = 0;}

	/// <summary>
	/// Seconds, compared with differences of Time.time.
	/// </summary>
	public float EventTimeOut = 5.0f;
	public float GetTapPointsTimeOut = 30.0f;
	
	private float eventTimeSent = 0;
	
	/// <summary>
	/// sendingEvent marks the one request in flight; show asks for its content to be presented when
	/// it arrives.
	/// </summary>
	private bool sendingEvent = false;
	private bool show = false;
	
	/// <summary>
	/// Content that arrived while show was false, held for ShowLastEvent.
	/// </summary>
	private TapjoyEvent lastEvent = null;
	
	private bool gettingTapPoints = false;
	private float getTapPointsTimer = 0;

	private bool wasAdShown = false;

	private int earningsByWatchingAd = 50;
	
	public bool WasAdShown
	{
		get {return wasAdShown;}
	}
	
	public void ResetWasAdShownFlag()
	{
		wasAdShown = false;
	}

	private void Awake() 
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AppId = AppIdAndroid;
			SecretKey = SecretKeyAndroid;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// iPhone takes the TorvaDorDisabled credentials, not AppIdIPhone and SecretKeyIPhone.
			AppId = AppIdIPhoneTorvaDorDisabled;
			SecretKey = SecretKeyIPhoneTorvaDorDisabled;
		}

		// A copy made while an instance lives (its scene loaded again) goes, so only one forwards.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		
		// This game object persists from one scene to another
		DontDestroyOnLoad(gameObject);		
			
		// Each plugin event goes through a Handle method, so state such as isConnected and
		// gettingTapPoints is updated before listeners hear of it.
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
			
		TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
			
		TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
			
		TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
			
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
			
		TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
		
		TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
			
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
			
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
	}
	
	private void Start()
	{
		// Hooked once, before the first connect, so the first success runs FirstTimeConnect, which
		// unhooks itself; retries and later reconnects do not hook it again.
		TapjoyPlugin.connectCallSucceeded += FirstTimeConnect;
		RequestTapjoyConnect(AppId, SecretKey);
	}
	
	public static SolnoLioTapJoy Instance
	{
		get 
		{
			if(instance == null)
			{
				// AddComponent runs the new component's Awake at once, which also sets instance
				// and subscribes the handlers.
				instance = new GameObject("SolnoLioTapJoy").AddComponent<SolnoLioTapJoy>();
			}

			return instance;
		}
	}
		
	public void RequestTapjoyConnect()
	{
		RequestTapjoyConnect(AppId, SecretKey);
	}
	
	public void RequestTapjoyConnect(string appID, string secretKey)
	{
		// Optional dictionary of segmentation params
		Dictionary<string,object> segmentationDictionary = new Dictionary<string,object>();
		// Only a stored 1 counts as true; a missing key reads as 0.
		segmentationDictionary.Add("iap", PlayerPrefs.GetInt("iap", 0) == 1);
		
		// Optional dictionary of connect flags
		Dictionary<string,object> connectFlags = new Dictionary<string,object>();
		connectFlags.Add("TJC_OPTION_ENABLE_LOGGING", EnableLogging);
		TapjoyPlugin.EnableLogging(EnableLogging);

		connectFlags.Add("segmentation_params", segmentationDictionary);

		// Request Tapjoy connect
		TapjoyPlugin.RequestTapjoyConnect(appID, secretKey, connectFlags);
	}

	public void SetStartupInfo(StartupInfo si)
	{
		// Null info or a zero value keeps the current reward, 50 by default.
		if(si != null && si.earningsByWatchingAd != 0)
		{
			earningsByWatchingAd = si.earningsByWatchingAd;
		}
	}
	
	public void ActionComplete (string actionID)
	{
		TapjoyPlugin.ActionComplete(actionID);	
	}
	
	public void SetUserID (string userID)
	{
		TapjoyPlugin.SetUserID(userID);	
	}
	
	public void ShowOffers()
	{
		TapjoyPlugin.ShowOffers();	
	}

	/// <summary>
	/// These deprecated calls only log a warning and make no plugin call.
	/// </summary>
	public void GetFullScreenAd()
	{
		Debug.LogWarning("SolnoLioTapjoy: GetFullScreenAd is deprecated...");
	}

	public void ShowFullScreenAd()
	{
		Debug.LogWarning("SolnoLioTapjoy: ShowFullScreenAd is deprecated...");
	}
	
	public void GetTapPoints ()
	{
		// Starts the timeout that Update watches; a reply or SpendTapPoints clears
		// gettingTapPoints first.
		getTapPointsTimer = Time.time;
		gettingTapPoints = true;
		TapjoyPlugin.GetTapPoints();	
	}
	
	public void SpendTapPoints (int points)
	{
		gettingTapPoints = false;
		TapjoyPlugin.SpendTapPoints(points);	
	}
	
	public void AwardTapPoints (int points)
	{
		TapjoyPlugin.AwardTapPoints(points);	
	}
	
	public int QueryTapPoints ()
	{
		return TapjoyPlugin.QueryTapPoints();	
	}
	
	public void GetDisplayAd ()
	{
		Debug.LogWarning("SolnoLioTapjoy: GetDisplayAd is deprecated...");
	}
	
	public void MoveDisplayAd (int x, int y)
	{
		Debug.LogWarning("SolnoLioTapjoy: MoveDisplayAd is deprecated...");
	}

	public void SendEvent (string eventName, string eventParam = null, ITapjoyEvent callback = null)
	{
		// Calls made while a request is in flight are dropped.
		if(!sendingEvent)
		{		
			wasAdShown = false;
			lastEvent = null;
			
			TapjoyEvent tapjoyEvent = null;
			
			if(callback == null)
			{
				// With no callback, this component's own ITapjoyEvent methods receive the result.
				tapjoyEvent = new TapjoyEvent(eventName, eventParam, this);
			}
			else
			{
				tapjoyEvent = new TapjoyEvent(eventName, eventParam, callback);
			}
			
			// Showing is left to SendEventSucceeded or ShowLastEvent.
			tapjoyEvent.EnableAutoPresent(false);
			tapjoyEvent.Send();
			
			eventTimeSent = Time.time;
			
			sendingEvent = true;
		}
	}
	
	public void SendEventAndShow(string eventName, string eventParam = null, ITapjoyEvent callback = null)
	{
		// Set before SendEvent, so even when this call is dropped, the request already in flight
		// is shown on success.
		show = true;
		wasAdShown = false;
		
		SendEvent(eventName, eventParam, callback);
	}
	
	private void Update()
	{
		// While a balance fetch is pending, the event timeout below is not checked.
		if(gettingTapPoints)
		{
			if(Time.time - getTapPointsTimer >= GetTapPointsTimeOut)
			{
				gettingTapPoints = false;
				getTapPointsTimer = 0;
				
				if(getTapPointsFailed != null)
				{
					getTapPointsFailed();
				}
			}
		}
		else if(sendingEvent && show)
		{
			// Example: EventTimeOut 5 and a send at 10.0 end on the first frame after 15.0.
			// Afterwards sendingEvent is false, so a late SendEventSucceeded is ignored. Requests
			// without show have no timeout here.
			if((Time.time - eventTimeSent) > EventTimeOut)
			{
				sendingEvent = false;
				show = false;
				
				if(tapPointsEarnedAfterEvent != null)
				{
					tapPointsEarnedAfterEvent(0);
				}
			}
		}
	}
	
	public void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable)
	{
		if(sendingEvent)
		{
			Debug.Log("contentIsAvailable: " + contentIsAvailable + " - Show: " + show + " - Elapsed Time: " + (Time.time - eventTimeSent).ToString());
		
			if(contentIsAvailable && show && (Time.time - eventTimeSent) <= EventTimeOut)
			{
				// These go on this class's own static events, raised by HandleViewClosed and
				// HandleVideoAdCompleted; each handler detaches itself after one call, and the close
				// handler also detaches the video handler, for content that is no video or closed early.
				viewClosed += OnEventViewClosed;
				videoAdCompleted += OnVideoAdCompleted;
				tapjoyEvent.Show();
			}
			else if(show || (!contentIsAvailable))
			{
				show = false;
				lastEvent = null;
				
				if(tapPointsEarnedAfterEvent != null)
				{
					tapPointsEarnedAfterEvent(0);
				}	
			}
			else if(contentIsAvailable)
			{
				lastEvent = tapjoyEvent;
			}
			
			sendingEvent = false;
		}
	}
	
	public void SendEventFailed(TapjoyEvent tapjoyEvent, string error)
	{
		show = false;
		sendingEvent = false;
		lastEvent = null;

		if(tapPointsEarnedAfterEvent != null)
		{
			tapPointsEarnedAfterEvent(0);
		}
	}
	
	public bool IsSending{get {return sendingEvent;}}
	
	public bool ContentAvailableToShow{get {return (lastEvent != null);}}
	
	public void ShowLastEvent()
	{
		// A request still in flight switches to show mode with a fresh timeout.
		if(sendingEvent)
		{
			eventTimeSent = Time.time;
			show = true;
		}
		else if(lastEvent != null)
		{
			// Only the close handler is attached here, so this path reports 0 on close.
			viewClosed += OnEventViewClosed;
			show = false;
			// lastEvent stays set, so ContentAvailableToShow remains true until a later request
			// clears it.
			lastEvent.Show();
		}
		else
		{
			show = false;
			
			if(tapPointsEarnedAfterEvent != null)
			{
				tapPointsEarnedAfterEvent(0);
			}	
		}
	}

	/// <summary>
	/// These callbacks only log; the flow rests on SendEventSucceeded and SendEventFailed.
	/// </summary>
	public void ContentIsReady(TapjoyEvent tapjoyEvent, int status) 
	{
		Debug.Log("ContentIsReady: " + status);
	}

	public void ContentDidAppear(TapjoyEvent tapjoyEvent) 
	{
		Debug.Log("ContentDidAppear");
	}

	public void ContentDidDisappear(TapjoyEvent tapjoyEvent) 
	{
		Debug.Log("ContentDidDisappear");
	}
	
	public void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest) 
	{
		Debug.Log("DidRequestAction");
	}
	
	private void OnEventViewClosed(TapjoyViewType viewType)
	{
		Debug.Log("OnEventViewClosed");
		// Read through WasAdShown; ResetWasAdShownFlag and SendEvent clear it.
		wasAdShown = true;
		show = false;
		viewClosed -= OnEventViewClosed;
		videoAdCompleted -= OnVideoAdCompleted;
	
		// After a video, listeners can receive both the reward from OnVideoAdCompleted and this 0.
		if(tapPointsEarnedAfterEvent != null)
		{
			tapPointsEarnedAfterEvent(0);
		}
	}
	
	void OnVideoAdCompleted ()
	{
		videoAdCompleted -= OnVideoAdCompleted;
		
		if(tapPointsEarnedAfterEvent != null)
		{
			tapPointsEarnedAfterEvent(earningsByWatchingAd);
		}
	}
	
	private void HandleTapjoyConnectSuccess()
	{
		isConnected = true;
		
		// Each event is raised only when it has subscribers, because raising one with none throws.
		if(connectCallSucceeded != null)
		{
			connectCallSucceeded();
		}
	}
	
	void FirstTimeConnect ()
	{
		// Unhooked first so later reconnects do not fetch the balance again.
		TapjoyPlugin.connectCallSucceeded -= FirstTimeConnect;
		
		TapjoyPlugin.getTapPointsSucceeded += OnGetTapPoints;
		// Calls the plugin directly, so no timeout is tracked; HandleGetTapPointsSucceeded still
		// re-raises this reply.
		TapjoyPlugin.GetTapPoints();
	}

	void OnGetTapPoints (int points)
	{
		TapjoyPlugin.getTapPointsSucceeded -= OnGetTapPoints;
		pendingEarnings = points;
	}
	
	private void HandleTapjoyConnectFailed()
	{
		Debug.Log("HandleTapjoyConnectFailed");
		
		isConnected = false;
		
		if(connectCallFailed != null)
		{
			connectCallFailed();
		}
	}
	
	private void HandleGetTapPointsSucceeded(int tapPoints)
	{
		Debug.Log("HandleGetTapPointsSucceeded: " + tapPoints);
		
		// Stops the Update timeout, whichever request caused the reply.
		gettingTapPoints = false;
		
		if(getTapPointsSucceeded != null)
		{
			getTapPointsSucceeded(tapPoints);
		}
	}
	
	private void HandleGetTapPointsFailed()
	{
		gettingTapPoints = false;
		
		Debug.Log("HandleGetTapPointsFailed");
		
		if(getTapPointsFailed != null)
		{
			getTapPointsFailed();
		}
	}
	
	private void HandleSpendTapPointsSucceeded(int tapPoints)
	{
		Debug.Log("HandleSpendTapPointsSucceeded: " + tapPoints);
		
		if(spendTapPointsSucceeded != null)
		{
			spendTapPointsSucceeded(tapPoints);
		}
	}
	
	private void HandleSpendTapPointsFailed()
	{
		Debug.Log("HandleSpendTapPointsFailed");
		
		if(spendTapPointsFailed != null)
		{
			spendTapPointsFailed();
		}
	}
		
	private void HandleAwardTapPointsSucceeded()
	{
		Debug.Log("HandleAwardTapPointsSucceeded");
		
		if(awardTapPointsSucceeded != null)
		{
			awardTapPointsSucceeded();
		}
	}
	
	private void HandleAwardTapPointsFailed()
	{
		Debug.Log("HandleAwardTapPointsFailed");
		
		if(awardTapPointsFailed != null)
		{
			awardTapPointsFailed();
		}
	}
	
	private void HandleTapPointsEarned(int tapPoints)
	{
		Debug.Log("HandleTapPointsEarned");
		
		if(tapPointsEarned != null)
		{
			tapPointsEarned(tapPoints);
		}
	}
		
	private void HandleGetFullScreenAdSucceeded()
	{
		Debug.Log("HandleGetFullScreenAdSucceeded");
		
		if(getFullScreenAdSucceeded != null)
		{
			getFullScreenAdSucceeded();
		}
	}
	
	private void HandleGetFullScreenAdFailed()
	{
		Debug.Log("HandleGetFullScreenAdFailed");
		
		if(getFullScreenAdFailed != null)
		{
			getFullScreenAdFailed();
		}
	}
	
	private void HandleGetDisplayAdSucceeded()
	{
		Debug.Log("HandleGetDisplayAdSucceeded");
		
		if(getDisplayAdSucceeded != null)
		{
			getDisplayAdSucceeded();
		}
	}
	
	private void HandleGetDisplayAdFailed()
	{
		Debug.Log("HandleGetDisplayAdFailed");
		
		if(getDisplayAdFailed != null)
		{
			getDisplayAdFailed();
		}
	}
		
	private void HandleVideoAdStarted()
	{
		Debug.Log("HandleVideoAdStarted");
		
		if(videoAdStarted != null)
		{
			videoAdStarted();
		}
	}
	
	private void HandleVideoAdFailed()
	{
		Debug.Log("HandleVideoAdFailed");
		
		if(videoAdFailed != null)
		{
			videoAdFailed();
		}
	}
	
	private void HandleVideoAdCompleted()
	{
		Debug.Log("HandleVideoAdCompleted");
		
		if(videoAdCompleted != null)
		{
			videoAdCompleted();
		}
	}
		
	private void HandleViewOpened(TapjoyViewType viewType)
	{
		Debug.Log("HandleViewOpened");
		
		if(viewOpened != null)
		{
			viewOpened(viewType);
		}
	}
	
	private void HandleViewClosed(TapjoyViewType viewType)
	{
		Debug.Log("HandleViewClosed");
		
		if(viewClosed != null)
		{
			viewClosed(viewType);
		}
	}
}
