/*
 * Holds the backend settings as constants, plus one lazily created shared instance that carries a
 * timeout and a debug flag.
 */
using UnityEngine;

public class GarvaRoInfo {
	public const float TIMEOUT 						= 10;

	private static 	GarvaRoInfo 	instance		= null;
	public 			float 			timeout 		= TIMEOUT;	// WWW timeout
	public 			bool 			showDebugMessages = true;
	public const 	string 			BASE_BACKEND_URL = "http://game-backend.example/";
	/// <summary>
	/// GetURL returns this same value.
	/// </summary>
	public const 	string 			BACKEND_URL		= BASE_BACKEND_URL+"supersonicjack";
	public const	string			APP_VERSION		= "1.0.39";
	public const	string			SHOP_VERSION	= "0";

	/// <summary>
	/// These markers wrap an error message in a server reply, and CmdAdShowed extracts the text
	/// between them.
	/// </summary>
	public const	string			RESERR_BEGIN	= "[err]";
	public const	string			RESERR_END		= "[/err]";


	public static GarvaRoInfo Instance {
		get {
			if (instance == null) {
				instance = new GarvaRoInfo();
			}
			return instance;
		}
	}

	public string GetURL() {
		return BACKEND_URL;
	}
}
