/*
 * Posts a purchase receipt and an optional signature to the backend for checking, and reports the
 * verdict through a callback. The class is not a component, so other code must call Update each
 * frame after ValidateReceipt. Because the state is static, a new call replaces any pending
 * request and callback.
 */
#define USE_PORT
#define GARVARO
#define USE_EXTRA_WEB_SERVER
using System;
using UnityEngine;

public class blValidateReceipt {
		
	private const string RES_BEGIN = "[res]";
	private const string RES_END = "[/res]";
	private const string GAME_ID = "supersonicjack";
	
	private static WWW www;
	private static bool waiting;
	private static float accumTime;
	private static GarvaRoRes beRes;
	// True once the backend's verdict was read (ok or a rejection), false after a failed request.
	public static bool answered;
	
	public static void ValidateReceipt(string receiptBase64, bool isTest, GarvaRoRes cbfn){
		// Delegates with a null signature.
		ValidateReceipt(receiptBase64, null, isTest, cbfn);
	}
	
	public static void ValidateReceipt(string receiptBase64, string signature, bool isTest, GarvaRoRes cbfn){
		beRes = cbfn;
		
		WWWForm form = new WWWForm();
		form.AddField("op", "validate");
		form.AddField("pl", "android");
		form.AddField("sig", signature);
		form.AddField("data", receiptBase64);
		
		Debug.Log("URL: https://game-backend.example/api");
		
		www = new WWW("https://game-backend.example/api",form);
		waiting = true;
		accumTime = 0;
		answered = false;
	}
	
	public static void Update(){
		if(waiting){
			if(www.isDone){
				waiting = false;
				if(www.error == null){
					string res = System.Text.Encoding.ASCII.GetString(www.bytes);
					int idx = res.IndexOf(RES_BEGIN);
					Debug.Log("txt: " + res);
					if(idx != -1){
						answered = true;
						string b64 = res.Substring(idx+RES_BEGIN.Length, (res.IndexOf(RES_END)-idx)-RES_END.Length+1);
						Debug.Log(b64);
						// The payload between the tags is used as-is, without base64 decoding;
						// only the exact text ok counts as valid, and any other payload is passed
						// on as the failure reason.
						if(b64 == "ok"){
							beRes(true, b64);
						}else{
							beRes(false, b64);
						}
					}else{
						beRes(false, String.Format("[ERR] Error parsing the response of the command ValidateReceipt from server. Response: {0} Error: {1}", res, www.error));
					}
				}else{
					beRes(false, www.error);
				}
			}else{
				accumTime += Time.deltaTime;
				
				// After ten seconds of scaled frame time, the callback receives the text Timeout.
				if(accumTime > 10){
					Debug.Log("[ERR] ValidateReceipt command timeout");
					waiting = false;
					beRes(false, "Timeout");
				}
			}
		}
	}
	
}
