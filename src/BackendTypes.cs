/*
 * Delegate shapes for backend, ad, image, date and offer callbacks, plus the kind of save backend
 * in use. Most of these delegates take a leading bool and then their payload;
 * OnNewDataArrivedFromBackend takes nothing and ServerDateBackEndRes takes only a DateTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NONE is 0, so a BackEndType that was never set means no backend.
/// </summary>
public enum BackEndType {
	NONE = 0,
	GOOGLE_APP_ENGINE = 1,
	ICLOUD = 2,
	WHISPERSYNC = 3
}

public delegate void AdManagerRes(bool res, string str, List<AdInfo> schedule);
public delegate void BackendDeleteAllCheatsRes(bool res, string resStr);
public delegate void BackendGetCheatRes(bool res, string resStr, int itemId, int itemCount, long cheatId);
public delegate void BackendListCheatsRes(bool res, string resStr, string[] cheats);
public delegate void BackendRes(bool res, string str);
public delegate void BackendWriteCheatRes(bool res, string resStr);
public delegate void GarvaRoReceiptValidatorRes(bool res, bool receiptIsValid);
public delegate void GarvaRoRes(bool res, string str);
public delegate void GarvaRoStartupQueryRes(bool res, StartupInfo info);
public delegate void DailyOfferBackEndRes(bool res, DateTime date, int discount, int itemId);
public delegate void OnImageLoadedRes(bool res, string str, Texture2D tex);
public delegate void OnNewDataArrivedFromBackend();
public delegate void ServerDateBackEndRes(DateTime date);
public delegate void SkiingFredInfoRes(bool res, SkiingFredInfo sfi);
