/*
 * Checks a cheat code with the backend for CheatConsoleServerManager. GetCheat posts the code
 * (op "cheat"); Update, run each frame, waits for the reply "[res]itemId.itemCount.cheatId[/res]"
 * and hands the three numbers to the callback, or false with the error text for "[err]...[/err]",
 * a failed request or a timeout. A new call replaces a pending request and its callback.
 */
using System;
using torvaDor.Utilities;
using UnityEngine;

public class CheatConsoleServer : PersistentSingleton<CheatConsoleServer> {

	private const string RES_BEGIN = "[res]";
	private const string RES_END = "[/res]";

	private WWW www;
	private float accumTime;
	private float lastTime;
	private BackendGetCheatRes beRes;

	public void GetCheat(string code, BackendGetCheatRes cbfn){
		beRes = cbfn;

		WWWForm form = new WWWForm();
		form.AddField("op", "cheat");
		form.AddField("code", code);

		www = new WWW(GarvaRoInfo.Instance.GetURL(), form);
		accumTime = 0;
		lastTime = Time.realtimeSinceStartup;
	}

	void Update(){
		if(www == null){
			return;
		}
		// Real time, as the console may be open while the game is paused.
		float dt = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		if(www.isDone){
			WWW done = www;
			www = null;
			if(done.error == null){
				string res = StringUtil.ASCIIGetString(done.bytes);
				int idx = res.IndexOf(RES_BEGIN);
				if(idx != -1){
					string cheat = res.Substring(idx+RES_BEGIN.Length, res.IndexOf(RES_END)-idx-RES_BEGIN.Length);
					string[] fields = cheat.Split('.');
					int itemId;
					int itemCount;
					long cheatId;
					if(fields.Length == 3 && int.TryParse(fields[0], out itemId) && int.TryParse(fields[1], out itemCount) && long.TryParse(fields[2], out cheatId)){
						beRes(true, cheat, itemId, itemCount, cheatId);
					}else{
						beRes(false, "Error parsing the cheat from server. Response: " + res, 0, 0, 0);
					}
				}else{
					idx = res.IndexOf(GarvaRoInfo.RESERR_BEGIN);
					if(idx != -1){
						beRes(false, res.Substring(idx+GarvaRoInfo.RESERR_BEGIN.Length, res.IndexOf(GarvaRoInfo.RESERR_END)-idx-GarvaRoInfo.RESERR_BEGIN.Length), 0, 0, 0);
					}else{
						beRes(false, "Error parsing the response from server. Response: " + res, 0, 0, 0);
					}
				}
			}else{
				beRes(false, done.error, 0, 0, 0);
			}
			done.Dispose();
		}else{
			accumTime += dt;
			if(accumTime > GarvaRoInfo.Instance.timeout){
				Debug.Log("CheatConsoleServer. Command timeout");
				www.Dispose();
				www = null;
				beRes(false, "Timeout", 0, 0, 0);
			}
		}
	}
}
