/*
 * Fetches and parses the game's startup settings. StartupQuery is a persistent singleton that runs
 * a two-step chain: SendStartupInfo requests a token, onGetTokenRes passes it to CmdStartupQuery,
 * and onStartupQueryRes turns the decoded JSON into a StartupInfo for the caller's callback.
 * curCmd blocks overlapping requests and also tells Update which command's static Update to poll
 * each frame. StartupInfo holds the parsed flags, ad reward and shop prices, and keeps its source
 * JSON for logging and re-encoding.
 */
#define GARVARO
#define USE_EXTRA_WEB_SERVER
using System;
using System.Collections;
using UnityEngine;

public class StartupInfo {
	public class ShopItem {
		public string id;
		public int type;
		public int[] prices;
		
		public ShopItem(){
		}
		
		public override string ToString ()
		{
			string txt = String.Format("[ShopItem]\nid: {0}\nPrices: ", id);
			foreach(int i in prices ?? new int[0]){
				txt += i + ", ";
			}
			return txt;
		}
	}
	
	public ShopItem[] shopItems;
	public bool showAppLaunchAd;
	public bool showAdAfterLosing;
	public bool isbSpotAvailable;
	public bool checkLocationServices = true;
	public int earningsByWatchingAd = DEFAULT_EARNING_BY_WATCH_AD;
	private const int MAX_EARNINGS_BY_WATCH_AD = 200;
	private const int MIN_EARNINGS_BY_WATCH_AD = 1;
	private const int DEFAULT_EARNING_BY_WATCH_AD = 50;
	
	private string json;
	
	/// <summary>
	/// Builds the JSON from the field defaults (all ad flags false, checkLocationServices true,
	/// earnings 50), so ToString and ToStringBase64 still produce a document when no server data
	/// exists; shopItems stays null.
	/// </summary>
	public StartupInfo(){
		Hashtable ht = new Hashtable();
		ht["showAppLaunchAd"] = showAppLaunchAd;
		ht["isbSpotAvailable"] = isbSpotAvailable;
		ht["showAdAfterLosing"] = showAdAfterLosing;
		ht["earningsByWatchingAd"] = earningsByWatchingAd;
		ht["checkLocationServices"] = checkLocationServices;
		json = MiniJSON.jsonEncode(ht);
	}
	
	/// <summary>
	/// Each key is optional and keeps its default when absent; for example, {"showAppLaunchAd":1}
	/// sets only that flag, to true.
	/// </summary>
	public StartupInfo(string json){
		this.json = json;
		Debug.Log(string.Format("Startup JSON: {0}", json));
		Hashtable t = (Hashtable) MiniJSON.jsonDecode(json);
		if(t.ContainsKey("showAppLaunchAd")){
			showAppLaunchAd = Convert.ToBoolean(t["showAppLaunchAd"]);
		}
		
		if(t.ContainsKey("isbSpotAvailable")){
			isbSpotAvailable = Convert.ToBoolean(t["isbSpotAvailable"]);
		}
		
		if(t.ContainsKey("showAdAfterLosing")){
			showAdAfterLosing = Convert.ToBoolean(t["showAdAfterLosing"]);
		}
		
		if(t.ContainsKey("earningsByWatchingAd")){
			earningsByWatchingAd = Convert.ToInt32(t["earningsByWatchingAd"]);
		}
		
		if(t.ContainsKey("checkLocationServices")){
			checkLocationServices = Convert.ToBoolean(t["checkLocationServices"]);
		}
		
		if(t.ContainsKey("shopItems")){
			ArrayList shopItemArray = (ArrayList) t["shopItems"];
			if(shopItemArray != null && shopItemArray.Count > 0){
				shopItems = new ShopItem[shopItemArray.Count];
				int idx = 0;
				foreach(object entry in shopItemArray){
					Hashtable ht = (Hashtable) entry;
					ShopItem shopItem = new ShopItem();
					
					// An entry lacking id, type or pricePerLevel still fills its slot, with a null
					// id, type 0 and null prices, so array positions match the server list.
					if(ht.ContainsKey("id") && ht.ContainsKey("type") && ht.ContainsKey("pricePerLevel")){
						shopItem.id = (string)ht["id"];
						shopItem.type = Convert.ToInt32(ht["type"]);
						ArrayList pricePerLevel = (ArrayList)ht["pricePerLevel"];
						// pricePerLevel [100, 250] yields prices {100, 250}; an empty list leaves
						// prices null.
						if(pricePerLevel != null  && pricePerLevel.Count > 0){
							shopItem.prices = new int[pricePerLevel.Count];
							int idx2 = 0;
							foreach(object price in pricePerLevel){
								shopItem.prices[idx2] = Convert.ToInt32(price);
								idx2++;
							}
						}
					}
					shopItems[idx] = shopItem;
					idx++;
				}
			}
		}
	}
	
	public string ToStringBase64(){
		return StringUtil.EncodeTo64(json);
	}
	
	public override string ToString ()
	{
		return string.Format("[StartupInfo] {0}", json);
	}
}

public class StartupQuery : MonoBehaviour {
	
	public const int CMD_DAILY_OFFER = 1;
	public const int CMD_FRED_MOBS = 2; 
	public const int CMD_GAME_DATA = 4;
	public const int TIME_LEFT_TO_RESET_LB = 8;
	
	enum CurCmd{
		NONE,
		GET_TOKEN,
		STARTUP_QUERY,
	}
	
	enum NextCmd{
		STARTUP_QUERY
	}
	
	public static StartupQuery Instance;
	
	private CurCmd curCmd;
	private NextCmd nextCmd;
	
	private GarvaRoStartupQueryRes startupQueryRes;
	
	void Awake(){
		Instance = this;
		// Keeps the object across scene loads, so a query started in one scene still completes;
		// the most recent Awake sets Instance.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Command timers advance only through this dispatch, so the active command's Update runs only
	/// while this component is enabled.
	/// </summary>
	void Update(){
		switch(curCmd){
		case CurCmd.GET_TOKEN:
			CmdGetToken.Update();
			break;
		case CurCmd.STARTUP_QUERY:
			CmdStartupQuery.Update();
			break;
		}
	}
	
	public static void SendStartupInfo(GarvaRoStartupQueryRes startupQueryRes){
		// Only one chain runs at a time: a call made while busy gets an immediate (false, null).
		if(Instance.curCmd == CurCmd.NONE){
			Instance.curCmd = CurCmd.GET_TOKEN;
			Instance.nextCmd = NextCmd.STARTUP_QUERY;
			Instance.startupQueryRes = startupQueryRes;
			
			if(!CmdGetToken.IsWaiting()){
				CmdGetToken.GetToken(new BackendRes(onGetTokenRes));
			}else{
				// While a token request from elsewhere is in flight, getToken retries once per
				// second until CmdGetToken is free; curCmd stays GET_TOKEN meanwhile, which blocks
				// new calls.
				Instance.Invoke("getToken", 1);
			}
		}else{
			Debug.Log(string.Format("SendStartupInfo. Warning. Cannot send StartupQuery command because the current command is: {0}", Instance.curCmd));
			if(startupQueryRes != null){
				startupQueryRes(false, null);
			}
		}
	}
	
	private void getToken(){
		if(!CmdGetToken.IsWaiting()){
			CmdGetToken.GetToken(new BackendRes(onGetTokenRes));
		}else{
			Invoke("getToken", 1);
		}
	}
	
	private static void onGetTokenRes(bool res, string token){
		// Cleared before dispatch so that a failed token frees the slot; STARTUP_QUERY is set
		// before sending so that Update starts polling the new command.
		Instance.curCmd = CurCmd.NONE;
		if(res){
			switch(Instance.nextCmd){
			case NextCmd.STARTUP_QUERY:
				Instance.curCmd = CurCmd.STARTUP_QUERY;
				CmdStartupQuery.SendStartupQuery(token, new GarvaRoRes(Instance.onStartupQueryRes));
				break;
			}
		}else{
			switch(Instance.nextCmd){
			case NextCmd.STARTUP_QUERY:
				if(Instance.startupQueryRes != null) Instance.startupQueryRes(false, null);
				break;
			}
		}
	}
	
	private void onStartupQueryRes(bool res, string str){
		Instance.curCmd = CurCmd.NONE;
		Debug.Log(string.Format("---> onStartupQueryRes. res: {0} str: {1}", res, str));
		StartupInfo info = null;
		// StartupInfo is built only on success, so the callback receives null info for every
		// failure.
		if(res){
			info = new StartupInfo(str);
		}
		
		if(Instance.startupQueryRes != null) Instance.startupQueryRes(res, info);
	}
}
