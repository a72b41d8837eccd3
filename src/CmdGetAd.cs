/*
 * Sends a single ad request to the backend and reports the outcome through a stored callback.
 * GetAd builds the form and starts the download. Update must then be called repeatedly until the
 * reply arrives or about ten seconds of frame time pass. The two methods share the static www,
 * waiting, accumTime and beRes, so calling GetAd again before completion replaces both the pending
 * request and its callback.
 */
#define GARVARO
#define USE_EXTRA_WEB_SERVER
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CmdGetAd : MonoBehaviour {
		
	private const string RES_BEGIN = "[res]";
	private const string RES_END = "[/res]";
	
	private static WWW www;
	private static bool waiting;
	private static float accumTime;
	private static BackendRes beRes;
	
	public static void GetAd(BackendRes cbfn){
		beRes = cbfn;
		string platform = string.Empty;
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			platform = "ios";
		}else if(Application.platform == RuntimePlatform.Android){
			platform = "and";
		}else if(Application.platform == RuntimePlatform.NaCl){
			platform = "cws";
		}else if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
			platform = "web";
		}else{
			platform = "unk";
		}
		
		string uid = StringUtil.EncodeTo64(SystemInfo.deviceUniqueIdentifier);
		// With platform "and", the payload reads sj.1.0.39.and. followed by the encoded device id.
		string data = string.Format("sj.{0}.{1}.{2}", GarvaRoInfo.APP_VERSION, platform, uid);
		
		WWWForm form = new WWWForm();
		form.AddField("op", "ga");
		form.AddField("dt", data);
		
		www = new WWW("http://game-backend.example/api",form);
		waiting = true;
		accumTime = 0;
	}
	
	public static void Update(){
		Debug.Log("Update");
		if(waiting){
			if(www.isDone){
				waiting = false;
				if(www.error == null){
					string res = System.Text.Encoding.ASCII.GetString(www.bytes);
					if(res != null){
						int idx = res.IndexOf(RES_BEGIN);
						if(idx != -1){
							// The length is end index minus start minus 6 plus 1, which also drops
							// the 5-character opening tag: for "[res]abc[/res]", idx is 0 and the
							// end tag sits at 8, giving Substring(5, 3) = "abc".
							string b64 = res.Substring(idx+RES_BEGIN.Length, (res.IndexOf(RES_END)-idx)-RES_END.Length+1);
							beRes(true, StringUtil.DecodeFrom64(b64));
						}else{
							idx = res.IndexOf(GarvaRoInfo.RESERR_BEGIN);
							if(idx != -1){
								string err = res.Substring(idx + GarvaRoInfo.RESERR_BEGIN.Length, (res.IndexOf(GarvaRoInfo.RESERR_END) - idx)-GarvaRoInfo.RESERR_END.Length+1);
								beRes(false, err);
							}else{
								beRes(false, String.Format("Error parsing the response from server. Response: {0} Error: {1}", res, www.error));
							}
						}
					}else{
						beRes(false, "The response was null");
					}
				}else{
					beRes(false, www.error);
				}
				www.Dispose();
			}else{
				// Time.deltaTime follows the game's time scale, so the 10-second limit stretches
				// while time is slowed and stops advancing while the scale is zero.
				accumTime += Time.deltaTime;
				
				if(accumTime > GarvaRoInfo.TIMEOUT){
					Debug.Log("Timeout");
					waiting = false;
					beRes(false, www.error);
					www.Dispose();
				}
			}
		}
	}
	
}
