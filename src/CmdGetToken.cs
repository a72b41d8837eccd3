/*
 * Asks the backend for the token that the startup query must carry. GetToken stores the callback
 * and starts the POST (op "gt" with the encoded device id); Update, polled each frame by
 * StartupQuery while it waits for the token, hands the token between [res] and [/res], or the
 * error, to the callback once the reply arrives or the timeout passes. All state is static, so
 * only one request is in flight at a time.
 */
using UnityEngine;

public class CmdGetToken {

	private const string RES_BEGIN = "[res]";
	private const string RES_END = "[/res]";

	private static WWW www;
	private static bool waiting;
	private static float accumTime;
	private static float lastTime;
	private static BackendRes beRes;

	public static bool IsWaiting(){
		return waiting;
	}

	public static void GetToken(BackendRes cbfn){
		beRes = cbfn;

		WWWForm form = new WWWForm();
		form.AddField("op", "gt");
		form.AddField("dt", StringUtil.EncodeTo64(SystemInfo.deviceUniqueIdentifier));

		www = new WWW(GarvaRoInfo.Instance.GetURL(), form);
		waiting = true;
		accumTime = 0;
		lastTime = Time.realtimeSinceStartup;
	}

	public static void Update(){
		if(waiting){
			// Real time, like the startup query that follows, so the timeout holds at any time scale.
			float dt = Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
			if(www.isDone){
				waiting = false;
				if(www.error == null){
					string res = StringUtil.ASCIIGetString(www.bytes);
					int idx = res.IndexOf(RES_BEGIN);
					if(idx != -1){
						beRes(true, res.Substring(idx+RES_BEGIN.Length, res.IndexOf(RES_END)-idx-RES_BEGIN.Length));
					}else{
						idx = res.IndexOf(GarvaRoInfo.RESERR_BEGIN);
						if(idx != -1){
							beRes(false, res.Substring(idx+GarvaRoInfo.RESERR_BEGIN.Length, res.IndexOf(GarvaRoInfo.RESERR_END)-idx-GarvaRoInfo.RESERR_BEGIN.Length));
						}else{
							beRes(false, "Error parsing the response from server. Response: " + res);
						}
					}
				}else{
					beRes(false, www.error);
				}
				www.Dispose();
			}else{
				accumTime += dt;
				if(accumTime > GarvaRoInfo.Instance.timeout){
					Debug.Log("CmdGetToken. Command timeout");
					waiting = false;
					beRes(false, "Timeout");
					www.Dispose();
				}
			}
		}
	}
}
