/*
 * Reports a shown ad with an "aws" request, then hands the callback the server's reply text or an
 * error once the static Update, polled each frame, sees the request finish or time out. All state
 * is static, so a new call replaces any pending request and its callback.
 */
using UnityEngine;

public class CmdAdShowed : MonoBehaviour {
	const string 	RES_BEGIN = "[res]";
	const string 	RES_END = "[/res]";

	private static 	WWW 		www;
	private static 	bool 		waiting = false;
	private static 	float 		accumTime = 0;
	private static  BackendRes 	beRes = null;

	public static void AdWasShowed(int adId, BackendRes cbfn) {
		beRes = cbfn;

		string 	devId = StringUtil.EncodeTo64(SystemInfo.deviceUniqueIdentifier);
		// The payload joins the ad id and the encoded device id with a dot, so ad 7 gives
		// "7.<encoded id>".
		string	data = string.Format("{0}.{1}", adId, devId);

		WWWForm form = new WWWForm();
		form.AddField("op", "aws");
		form.AddField("dt", data);

		www = new WWW(GarvaRoInfo.BACKEND_URL, form);

		waiting = true;
		accumTime = 0;
	}

	public static void Update() {
		if (waiting) {
			if (www.isDone) {
				waiting = false;
				if (www.error == null) {
					string rtn = System.Text.ASCIIEncoding.ASCII.GetString(www.bytes);
					if (null != rtn ){
						int begin = rtn.IndexOf(RES_BEGIN);
						if (-1 != begin) {
							// The length works out to the end index minus begin minus 5, so
							// "[res]ok[/res]" gives begin 0 and end 7, hence start 5, length 2 and
							// "ok".
							string aux = rtn.Substring(begin+RES_BEGIN.Length, rtn.IndexOf(RES_END)-begin-RES_END.Length+1);
							beRes(true, aux);

						} else {
							begin = rtn.IndexOf(GarvaRoInfo.RESERR_BEGIN);
							if (-1 != begin) {
								string aux = rtn.Substring(begin+GarvaRoInfo.RESERR_BEGIN.Length, rtn.IndexOf(GarvaRoInfo.RESERR_END)-begin-GarvaRoInfo.RESERR_END.Length+1);
								beRes(false, aux);
							} else {
								beRes(false, "Error parsing the response from server. Response: "+rtn+" Error: "+www.error);
							}
						}
					} else {
						beRes(false, "The response was null");
					}
				} else {
					beRes(false, www.error);
				}
				www.Dispose();
			// Timeout mechanism 
			} else {
				accumTime += Time.deltaTime;
				// Time only accumulates while the request is pending, and after 10 seconds the
				// callback gets whatever error the unfinished request holds.
				if (accumTime > GarvaRoInfo.TIMEOUT) {
					Debug.Log ("Timeout");
					waiting = false;
					beRes(false, www.error);
					www.Dispose();
				}
			}
		}
	}

}
