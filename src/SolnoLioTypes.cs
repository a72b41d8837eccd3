/*
 * Enums and callback delegates for a layer over game-center style services and in-app purchases.
 * The enums cover which backend is in use, which command ran, the time scope of a score and the
 * result of a purchase. The delegates describe the callbacks for those results.
 */
using System.Collections.Generic;

public enum SolnoLioBackend {
	NONE = 0,
	GAMECENTER = 1,
	OPENFEINT = 2,
	GAMECIRCLE = 3
}

public enum SolnoLioCommand {
	LOGIN = 0,
	REPORT_ACHIEVEMENT = 1,
	RESET_ACHIEVEMENTS = 2,
	LOAD_ACHIEVEMENTS = 3,
	LOAD_ACHIEVEMENTS_MD = 4,
	LOAD_LEADERBOARDS_CATS = 5,
	REPORT_SCORE = 6,
	LOAD_SCORES = 7
}

public enum SolnoLioTimeScope {
	AllTime = 0,
	Today = 1,
	Week = 2
}

/// <summary>
/// Error is 0, so a PurchaseResult that was never set reads as an error, not as Ok.
/// </summary>
public enum PurchaseResult {
	Error = 0,
	Cancel = 1,
	Ok = 2
}

public delegate void SolnoLioAchievementSyncFinish();
/// <summary>
/// The command is passed back with its outcome, so one handler can tell which request finished and
/// whether it failed.
/// </summary>
public delegate void SolnoLioCommandResult(SolnoLioCommand cmd, bool finishOk, string error);
public delegate void SolnoLioSimpleDelegate();
public delegate void SolnoLioStatusNotifier();
public delegate void ISolnoLioInApRestorePurchasesDone();
public delegate void ISolnoLioInAppOnError(string error);
/// <summary>
/// On a successful purchase the callback gets the product id, the receipt text and the quantity
/// together.
/// </summary>
public delegate void ISolnoLioInAppOnSuccess(string productId, string receipt, int quantity);
public delegate void ISolnoLioInAppProductInfo(List<SolnoLioProductInfo> productInfo);
public delegate void ISolnoLioInAppRestoreSuccess();
public delegate void dlgGetScoreResult(List<SolnoLioLeaderboardItem> scores, bool finishOk, string err);
