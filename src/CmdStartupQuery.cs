/*
 * Sends the startup-settings command with a token and relays the decoded reply to a callback.
 * SendStartupQuery stores the callback, starts the POST to GarvaRoInfo's URL and resets the
 * timers. Update, polled each frame by StartupQuery while it is in the STARTUP_QUERY state, then
 * delivers at most one result and disposes the request. All state is static, so only one query can
 * be in flight at a time. SkiingFredInfo is a small record that can be built from a decoded JSON
 * table.
 */
#define USE_EXTRA_WEB_SERVER
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SkiingFredInfo {
	public bool Available;
	public string StoreLink;
	public string ImageLink;
	
	public SkiingFredInfo(){
		Available = false;
		StoreLink = null;
		ImageLink = null;
	}
	
	/// <summary>
	/// Every key must be present: casting a missing Available entry to bool throws, and a
	/// non-string StoreLink or ImageLink also throws on the cast.
	/// </summary>
	public SkiingFredInfo(Hashtable ht){
		Available = (bool) ht["Available"];
		StoreLink = (string) ht["StoreLink"];
		ImageLink = (string) ht["ImageLink"];
	}
}

public class CmdStartupQuery : MonoBehaviour {
		
	private const string RES_BEGIN = "[res]";
	private const string RES_END = "[/res]";
	
	private static WWW www;
	private static bool waiting;
	private static float accumTime;
	private static GarvaRoRes beRes;
	private static float lastTime;
	
	public static void SendStartupQuery(string token, GarvaRoRes cbfn){
		beRes = cbfn;
					
		WWWForm form = new WWWForm();
		form.AddField("op", "sq1");
		form.AddField("tk", token);
		form.AddField("gv", GarvaRoInfo.APP_VERSION);
		form.AddField("sv", GarvaRoInfo.SHOP_VERSION);
		string platformStr = "unknown";
		
		// The platform field is always sent as android, whatever the device.
		platformStr = "android";
		form.AddField("pl", platformStr);
		
		Debug.Log("URL: " + GarvaRoInfo.Instance.GetURL());
		
		www = new WWW(GarvaRoInfo.Instance.GetURL(),form);
		waiting = true;
		accumTime = 0;
		// Seeds lastTime so that the first dt in Update is measured from the moment of sending.
		lastTime = Time.realtimeSinceStartup;
	}
	
	public static void Update(){
		if(waiting){
			// Measured with realtimeSinceStartup, so the timeout counts real seconds regardless of
			// time scale; lastTime advances on every poll, including the one that finds the
			// request done.
			float dt = Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
			if(www.isDone){
				waiting = false;
				if(www.error == null){
					string res = StringUtil.ASCIIGetString(www.bytes);
					if(res != null){
						int idx = res.IndexOf(RES_BEGIN);
						if(idx != -1){
							string b64 = res.Substring(idx+RES_BEGIN.Length, (res.IndexOf(RES_END)-idx)-RES_END.Length+1);
							if(GarvaRoInfo.Instance.showDebugMessages){
								Debug.Log(string.Format("CmdStartupQuery.GetStartupInfo. Received: {0}", b64));
							}
							beRes(true, StringUtil.DecodeFrom64(b64));
						}else{
							idx = res.IndexOf(GarvaRoInfo.RESERR_BEGIN);
							if(idx != -1){
								string err = res.Substring(idx + GarvaRoInfo.RESERR_BEGIN.Length, (res.IndexOf(GarvaRoInfo.RESERR_END) - idx)-GarvaRoInfo.RESERR_END.Length+1);
								if(GarvaRoInfo.Instance.showDebugMessages){
									Debug.Log(string.Format("CmdStartupQuery.GetStartupInfo. Received with error: {0}", err));
								}
								beRes(false, err);
							}else{
								if(GarvaRoInfo.Instance.showDebugMessages){
									Debug.Log(string.Format("CmdStartupQuery.GetStartupInfo. Received with error. Raw text: {0}", res));
								}
								beRes(false, String.Format("Error parsing the response from server. Response: {0}", res));
							}
						}
					}else{
						if(GarvaRoInfo.Instance.showDebugMessages){
							Debug.Log(string.Format("CmdStartupQuery.GetStartupInfo. Error parsing the response from server. Response: null"));
						}
						beRes(false, "The response was null");
					}
				}else{
					if(GarvaRoInfo.Instance.showDebugMessages){
						Debug.Log(string.Format("CmdStartupQuery.GetStartupInfo. Error: {0}", www.error));
					}
					beRes(false, www.error);
				}
				// Disposed after the callback has run; www must not be read again until the next
				// SendStartupQuery replaces it.
				www.Dispose();
			}else{
				accumTime += dt;
				
				if(accumTime > GarvaRoInfo.Instance.timeout){
					if(GarvaRoInfo.Instance.showDebugMessages){
						Debug.Log(string.Format("CmdStartupQuery.GetStartupInfo. Command timeout"));
					}
					waiting = false;
					beRes(false, www.error);
					www.Dispose();
				}
			}
		}
	}
}
