/*
 * Runs the game's top-level flow as one MonoBehaviour that lives across scene loads.
 * CurrentGameState and CurrentGameSubState decide which UI roots activateUIs turns on, and each
 * transition also sets Time.timeScale to freeze or run the action game. Startup goes Awake, then
 * Start: a location-service hook, startup info (shop items, then either an app-launch ad or the
 * SolnoLioTapJoy connect and points check), then ApplicationStart, which subscribes to gameplay
 * events on GameEventDispatcher. A run begins with PlayForFree, or with PlayForMoney, which goes
 * through login, OnUpdateAccount and a PlayToken request before ActionGameStart. Death events
 * lead, directly or after a countdown, to ActionGameEnd, and from there to a revive screen and
 * then a revive or the results. Most public methods are thin entry points over private Action
 * methods that hold the logic.
 */
using System;
using System.Collections.Generic;
using torvaDor.Data;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Other code reaches this object through the static Instance, which Awake assigns. Instance stays
/// null until that Awake has run.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Signature of the callback that ShowPopupTapjoyEarnings stores and ClosePopupTapjoyEarnings
    /// invokes.
    /// </summary>
    public delegate void OnPopupClose();

    /// <summary>
    /// Cooldown in seconds (60 × 60 = 3600), compared with Time.time - LastTimeRevive. When at
    /// least this much time has passed, ActionGameStart and a non-revive ActionGameReset set
    /// FirstRevive back to true.
    /// </summary>
    public const float ReviveByAdCoolDown = 60f * 60f;

    private static GameManager instance;

    /// <summary>
    /// Read by activateUIs, by the Escape handling in Update and by most Action methods to decide
    /// which transitions are allowed. It starts at MAIN_MENU.
    /// </summary>
    public GameState CurrentGameState = GameState.MAIN_MENU;

    public GameObject MainMenuUI;

    public GameObject IGMenuUI;

    public GameObject DebugInfoUI;

    public GameObject SelectCharacterUI;

    public ActionGameUI actionGameUI;

    public GameObject ActionGameTorvaDorMoneyUI;

    public GameObject GameOverUI;

    public GameObject TorvaDorLoggedIn;

    public GameObject[] ActionGameObjs;

    /// <summary>
    /// Seconds between the PlayerDieFalling event and ActionGameEnd. OnPlayerDieFalling copies it
    /// into dieFallingTimer, and Update counts that copy down.
    /// </summary>
    public float DieFallingTimer = 1.0f;

    public int FreeReviveUntilScore = 200;
    public int FreeRevivePlay4MoneyUntilScore = 200;

    public float AvatarTimeOnFloorAfterBounce = 2.0f;

    public PopupTorvadorError ErrorPopup;

    public GameObject Processing;

    public GameObject RetrievingPendingPayments;

    public GameObject RevivePlayForFree;

    public GameObject ResultsPlayForFree;

    public GameObject RevivePlayForMoney;

    public GameObject ResultsPlayForMoney;

    public PopupAchievements PopupAchievements;

    public ShopScreen ShopScreen;

    public PopupInfoCharacter popupInfoCharacter;

    public PopupInfoSkill popupInfoSkill;

    public GameObject BarCurrency;

    public PopUpNotEnoughMoney PopUpNotEnoughMoney;

    public PopupSettings popupSettings;

    public PopupHowToPlay popupHowToPlay;

    public PopupConfirmation popupConfirmation;

    public PopupNoInternetConnection popupNoInternetConnection;

    public PopupChangeDifficulty popupChangeDifficulty;

    public IGCountDownUI IGCountDown;

    public PopupAbout popupAbout;

    public PopupCheatConsole popupCheatConsole;

    public PopupCheatConsoleResult popupCheatConsoleResult;

    public PopupAd adPopup;

    public PopupTapjoyEarnings popupTapjoyEarnings;

    public PopupFreeCoins popupFreeCoins;

    public GameSubState CurrentGameSubState;

    public FredCamera CameraMovement;

    public bool EnableDebugGUI;
    public PopupCheatsMenu popupCheatsMenu;

    /// <summary>
    /// Last account received from OnUpdateAccount or OnAutoUpdate, exposed through Account. It is
    /// null until the first update, and TryToPlayForMoney reads its balances without a null check.
    /// </summary>
    private torvaDor.Data.Account account;

    /// <summary>
    /// Stake for play for money. PlayForFree and TorvaDorLogout set it to 0, Bet sets it directly,
    /// and PlayForMoney() loads it from PlayerAccount.LastBet.
    /// </summary>
    private float currentBet;

    private bool playerDead;

    /// <summary>
    /// Stake at the moment of the last PlayToken request, including the revive cost on revives.
    /// OnPlayToken logs it as "Bet" once the request succeeds.
    /// </summary>
    private float logCurrentBet;

    /// <summary>
    /// A value above 0 means a falling death is pending: Update counts it down and ends the run at
    /// 0. Every other death, reset and main-menu path zeroes it, so a countdown left over from an
    /// earlier fall cannot end a new run.
    /// </summary>
    private float dieFallingTimer;

    /// <summary>
    /// Remembers why PlayForMoney was called. The OnPlayToken reply arrives later, and this flag
    /// tells it to revive rather than start a new run.
    /// </summary>
    private bool IsReviving;

    /// <summary>
    /// Set by OnAuth when the first authentication reply arrives, whatever its result. After that,
    /// ActionGoToMainMenu no longer asks the social platform to authenticate.
    /// </summary>
    private bool startAuth;

    /// <summary>
    /// Chunk unit the player currently occupies. onPlayerChangedWagon calls OnLeave on it before
    /// OnEnter on the new unit. ActionGameEnd clears it, so the first wagon change of the next run
    /// does not call OnLeave on a unit from the previous run.
    /// </summary>
    private LevelChunkUnit currentChunkUnit;

    private float lastTimeRevive;

    public PopupTurnOnLocation popupTurnOnLocation;

    public event Action OnRefreshData;

    /// <summary>
    /// Kept in PlayerPrefs under "lastTimeRevive", so it outlives the session. It defaults to 0 and
    /// is compared against Time.time for the revive cooldown.
    /// </summary>
    public float LastTimeRevive
    {
        get { return PlayerPrefs.GetFloat("lastTimeRevive", 0); }
        set { PlayerPrefs.SetFloat("lastTimeRevive", value); }
    }

    public int[] ReviveCostGameCoins = {
        100,
        200,
        400,
        800
    };

    /// <summary>
    /// Added to the bet on a money revive, and used as the dividend when PlayForMoney works out how
    /// many tokens to request.
    /// </summary>
    public float ReviveCostTorvador = 0.25f;

    /// <summary>
    /// Holds only one callback at a time, so a second ShowPopupTapjoyEarnings replaces the first.
    /// It is not cleared after it runs, so every ClosePopupTapjoyEarnings invokes whatever was
    /// stored last.
    /// </summary>
    private OnPopupClose popupCloseCallback;

    /// <summary>
    /// Starts true in Awake. Only the cooldown checks in ActionGameStart and ActionGameReset set it
    /// back to true.
    /// </summary>
    public bool FirstRevive { get; set; }

    /// <summary>
    /// Time.timeScale saved before a pause (ActionGamePause, or the location popup during a run).
    /// ActionGameUnPauseEnd and OnTurnOnLocationClose restore it.
    /// </summary>
    private float lastTimeScale = 1;

    public torvaDor.Data.Account Account
    {
        get { return account; }
    }

    public bool IsPlayerDead
    {
        get { return playerDead; }
    }

    private void Awake()
    {
        // Each Awake overwrites the static reference, so Instance points to the most recently
        // awakened GameManager. DontDestroyOnLoad keeps that object alive across scene loads.
        instance = this;
        DontDestroyOnLoad(this);

        // First revive should always available
        FirstRevive = true;
        // In Awake, so the event that IntroManager dispatches in its Start is heard whichever Start runs first.
        GameEventDispatcher.AddListener("OnActionGameFinshedToInitialize", onActionGameFinshedToInitialize);
    }

    /// <summary>
    /// The location subscription is made before anything that could show the location popup.
    /// ApplicationStart runs last; it registers the gameplay event listeners and dispatches
    /// OnApplicationStart.
    /// </summary>
    private void Start()
    {
        LocationServicesManager.Instance.locationServiceStatusChangeEvent += OnLocationServiceChange;
        CheckStartupInfo();

        ApplicationStart();
    }

    public void ShowTurnOnLocationPopup()
    {
        popupTurnOnLocation.Show();
    }

    /// <summary>
    /// When location turns off during a run, time is frozen and the popup's close callback restores
    /// the saved scale. Outside a run the popup opens without a callback because nothing needs
    /// resuming. ForceRefresh runs on every change, whether location turned on or off.
    /// </summary>
    void OnLocationServiceChange(bool status)
    {
        if(!status)
        {
            if (CurrentGameState == GameState.ACTION_GAME)
            {
                lastTimeScale = Time.timeScale;
                Time.timeScale = 0;
                popupTurnOnLocation.Show(OnTurnOnLocationClose);
            }
            else
            {
                popupTurnOnLocation.Show();
            }
        }
        ForceRefresh();
    }

    void OnTurnOnLocationClose(bool res)
    {
        Time.timeScale = lastTimeScale;
    }

    /// <summary>
    /// The shop list is replaced only when startup info carries a non-empty item array. If an
    /// app-launch ad is wanted, the in-house ad system is tried first, and CheckForTapjoy runs only
    /// when checkAdsSystem reports that nothing was shown.
    /// </summary>
    private void CheckStartupInfo()
    {
        if (PlayerAccount.Instance.StartupInfo != null && PlayerAccount.Instance.StartupInfo.shopItems != null &&
            PlayerAccount.Instance.StartupInfo.shopItems.Length > 0)
        {
            Shop.Instance.RefreshShopItems(PlayerAccount.Instance.StartupInfo.shopItems);
        }

        if (PlayerAccount.Instance.StartupInfo != null && PlayerAccount.Instance.StartupInfo.showAppLaunchAd)
        {
            if (!checkAdsSystem())
            {
                CheckForTapjoy();
            }
        }
        else
        {
            CheckForTapjoy();
        }
    }

    /// <summary>
    /// With no network, the processing overlay is closed and nothing else happens. If
    /// SolnoLioTapJoy is not yet connected, this subscribes to connectCallSucceeded;
    /// OnTapjoyConnect removes that subscription when it runs, so only one connect is handled.
    /// </summary>
    private void CheckForTapjoy()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            CloseProcessing();
            return;
        }

        if (SolnoLioTapJoy.Instance.IsConnected)
        {
            OnTapjoyConnect();
        }
        else
        {
            CloseProcessing();
            SolnoLioTapJoy.connectCallSucceeded += OnTapjoyConnect;
        }
    }

    /// <summary>
    /// Debug shortcut: releasing R restarts the current run from its last checkpoint through
    /// ActionGameReset.
    /// </summary>
    private void UpdateDebugCheats()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            ActionGameReset();
        }
    }

    /// <summary>
    /// Pending payments take priority. In that case the app-launch event waits until the points
    /// check answers (OnCheckTapjoyPoints); otherwise it is sent straight away if startup info asks
    /// for it.
    /// </summary>
    private void OnTapjoyConnect()
    {
        SolnoLioTapJoy.connectCallSucceeded -= OnTapjoyConnect;

        if (TapjoyPointsChecker.Instance.ArePendingPayments())
        {
            TapjoyPointsChecker.Instance.CheckTapjoyPoints(OnCheckTapjoyPoints);
        }
        else if (PlayerAccount.Instance.StartupInfo.showAppLaunchAd)
        {
            SendAppLaunchEvent();
        }
    }

    /// <summary>
    /// The points value is not used here. This callback only continues the app-launch flow once the
    /// points check has finished.
    /// </summary>
    void OnCheckTapjoyPoints(int points)
    {
        if (PlayerAccount.Instance.StartupInfo.showAppLaunchAd)
        {
            SendAppLaunchEvent();
        }
    }

    /// <summary>
    /// Returns true only when an ad popup is shown during this call. With a cached schedule and no
    /// image marked as loading, it draws the next ad: if the image is cached it shows the ad,
    /// otherwise it starts a download and sets the loading flag. If the loading flag is already
    /// set, it clears the flag and shows the current ad when its image has arrived. Without a
    /// schedule it only requests one. Every path that shows nothing returns false, so
    /// CheckStartupInfo falls back to CheckForTapjoy.
    /// </summary>
    private bool checkAdsSystem()
    {
        Debug.Log("============================ CheckAdsSystem =============================");
        CloseProcessing();
        if (AdManager.Instance == null || AdImageCacheManager.Instance == null ||
            Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("AdManager.Instance: " + AdManager.Instance);
            Debug.Log("AdImageCacheManager.Instance: " + AdImageCacheManager.Instance);
            return false;
        }
        if (AdManager.Instance.IsScheduleCached())
        {
            bool loadingAdImageFlag = AdManager.Instance.GetLoadingAdImageFlag();

            if (!loadingAdImageFlag)
            {
                Debug.Log("--- Get new Ad");
                AdInfo info = AdManager.Instance.GetAdFromSchedule();

                if (info == null)
                {
                    Debug.Log("--- No ad to show (adInfo is null)");
                    return false;
                }
                else
                {
                    if (AdImageCacheManager.Instance.IsImageInCache(info.ImageURL))
                    {
                        Debug.Log("--- Image was loaded");
                        AdManager.Instance.AdWasShowed();
                        adPopup.AdImage.overrideSprite =
                            AdManager.Instance.GetSprite(
                                AdImageCacheManager.Instance.LoadImageFromCache(info.ImageURL));
                        ShowAd();
                        return true;
                    }
                    else
                    {
                        Debug.Log("--- Load Image from web");
                        // Setting this flag makes the next call take the else branch and show this
                        // same ad once its image is cached, instead of drawing another ad.
                        AdManager.Instance.SetLoadingAdImageFlag(true);
                        AdImageCacheManager.Instance.LoadImageFromWeb(info.ImageURL, onAdImageLoaded);
                    }
                }
            }
            else
            {
                // The flag is cleared before the cache check. If the image still has not arrived,
                // the next call draws a fresh ad from the schedule.
                AdManager.Instance.SetLoadingAdImageFlag(false);
                AdInfo info = AdManager.Instance.GetCurrentAd();

                if (info == null)
                {
                    Debug.LogError("--- Not loading ads and AdInfo is null");
                }
                else
                {
                    if (AdImageCacheManager.Instance.IsImageInCache(info.ImageURL))
                    {
                        Debug.Log("--- Ad was loaded. Show pending Ad.");
                        AdManager.Instance.AdWasShowed();
                        adPopup.AdImage.overrideSprite =
                            AdManager.Instance.GetSprite(AdImageCacheManager.Instance.LoadImageFromCache(info.ImageURL));
                        ShowAd();
                        return true;
                    }
                    else
                    {
                        Debug.Log("--- Ad was not loaded yet");
                    }
                }
            }
        }
        else
        {
            Debug.Log("--- GetAdScheduleFromWeb");
            AdManager.Instance.GetAdScheduleFromWeb(onGetAdRes);
        }

        return false;
    }

    /// <summary>
    /// Nothing is shown from here. When the schedule arrives, this only warms the image cache, so a
    /// later checkAdsSystem call can show the ad immediately.
    /// </summary>
    void onGetAdRes(bool res, string str, List<AdInfo> adSchedule)
    {
        if (res)
        {
            AdInfo info = AdManager.Instance.GetAdFromSchedule();
            if (info != null)
            {
                if (!AdImageCacheManager.Instance.IsImageInCache(info.ImageURL))
                {
                    Debug.Log("--- Schedule received. Will load the image ad for the next view");
                    AdImageCacheManager.Instance.LoadImageFromWeb(info.ImageURL, onAdImageLoaded);
                }
                else
                {
                    Debug.Log("--- Schedule received and the image is cached. Will show it in the next view.");
                }
            }
            else
            {
                Debug.Log("--- No ad to show (adInfo is null)");
            }
        }
        else
        {
            Debug.Log("--- Res:  false " + str);
        }
    }

    /// <summary>
    /// Only logs the result; the loaded image is picked up later from the cache by checkAdsSystem.
    /// </summary>
    void onAdImageLoaded(bool res, string str, Texture2D tex)
    {
        Debug.Log("--- Res: " + res + " str: " + str + " tex: " + tex);
    }

    /// <summary>
    /// The "app_launch" event is sent with SendEventAndShow only for players past the first-user
    /// flow, at least 8 hours after their first play, while still in the main menu. Any other case
    /// sends it without the show variant and closes the processing overlay. For example, 7.5 hours
    /// after first play, or 9 hours while in a run, gives SendEvent only.
    /// </summary>
    private void SendAppLaunchEvent()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            CloseProcessing();
            return;
        }

        if (!PlayerAccount.Instance.FirstUserFlow)
        {
            if (PlayerAccount.Instance.TimeSpanFromFirstPlay.TotalHours >= 8 &&
                CurrentGameState == GameState.MAIN_MENU)
            {
                TapjoyEventsManager.SendEventAndShow("app_launch");
            }
            else
            {
                CloseProcessing();
                TapjoyEventsManager.SendEvent("app_launch");
            }
        }
        else
        {
            CloseProcessing();
            TapjoyEventsManager.SendEvent("app_launch");
        }
    }

    /// <summary>
    /// First advances the pending falling-death countdown. Then it handles Escape, but only when no
    /// listed overlay is open. Finally it applies any queued shop state once the shop screen is
    /// inactive.
    /// </summary>
    private void Update()
    {
        // Timer triggers
        if (dieFallingTimer > 0)
        {
            // With DieFallingTimer at 1.0 and 60 frames per second, this takes about 60 frames.
            // Clamping to 0 keeps the block from running again on the next frame.
            dieFallingTimer -= Time.deltaTime;
            if (dieFallingTimer <= 0)
            {
                dieFallingTimer = 0;
                ActionGameEnd();
            }
        }

        // Input triggers
        if (Input.GetKeyUp(KeyCode.Escape) &&
            !IsActiveShop() &&
            !IsActivePopUpNotEnoughMoney() &&
            !IsActivePopupNoInternetConnection() &&
            !IsActivePopupHowToPlay() &&
            !IsActiveProcessing() &&
            !IsActivePopupTorvaDorLoggedIn() &&
            !IsActivePopupNoInternetConnection() &&
            !IsActivePopupErrorPopup() &&
            !IsActivePopupChangeDifficulty() &&
            !IsActivePopupAbout() &&
            !IsActivePopupCheatConsole() &&
            !IsActivePopupCheatConsoleResult() &&
            !IsActivePopupTapjoyEarnings() &&
            !IsActivePopupAchievements() &&
            !IsActivePopupFreeCoins())
        {
            // In the main menu Escape asks whether to quit, and during a run it pauses. Every
            // other state ignores Escape. Each check above dereferences its popup, so all of those
            // references must be assigned.
            switch (CurrentGameState)
            {
                case GameState.MAIN_MENU:
                    ActionShowConfirmationPopupApplicationQuit();
                    break;
                case GameState.ACTION_GAME:
                    ActionGamePause();
                    break;
            }
        }

        // Polled every frame. The queued state is applied only while the shop object is inactive.
        if (ShopScreen.NextShopState != ShopState.DISABLE && !ShopScreen.gameObject.activeSelf)
        {
            ShopScreen.SetNextStatus();
        }
    }

    private void OnApplicationQuit()
    {
        ApplicationEnd();
    }

    /// <summary>
    /// Regaining focus during a run opens the pause menu, so play does not carry on by itself after
    /// the app returns.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus && CurrentGameState == GameState.ACTION_GAME)
        {
            ActionGamePause();
        }
    }

    /// <summary>
    /// Marks the player dead and cancels any pending fall countdown, but does not end the run.
    /// Ending comes from the impact or falling events.
    /// </summary>
    private void OnPlayerDying(object sender, GameEvent e)
    {
        dieFallingTimer = 0;
        playerDead = true;
    }

    /// <summary>
    /// An impact death ends the run at once, and any fall countdown is dropped first.
    /// </summary>
    private void OnPlayerDie(object sender, GameEvent e)
    {
        playerDead = true;
        dieFallingTimer = 0;
        ActionGameEnd();
    }

    /// <summary>
    /// Starts the countdown instead of ending the run; Update calls ActionGameEnd when it runs out.
    /// playerDead is not set here.
    /// </summary>
    private void OnPlayerDieFalling(object sender, GameEvent e)
    {
        dieFallingTimer = DieFallingTimer;
    }

    public static GameManager Instance
    {
        get { return instance; }
    }

    public float CurrentBet
    {
        get { return currentBet; }
    }

    /// <summary>
    /// Stores the stake and notifies OnRefreshData listeners so displays can show the new bet.
    /// </summary>
    public void Bet(float bet)
    {
        currentBet = bet;
        if (OnRefreshData != null) OnRefreshData();
    }

    public void ShowAd()
    {
        if (adPopup != null)
        {
            enableUIs(false);
            adPopup.gameObject.SetActive(true);
        }
    }

    public void CloseAd()
    {
        if (adPopup != null)
        {
            enableUIs(true);
            adPopup.gameObject.SetActive(false);
        }
    }

    public void ShowPopupFreeCoins()
    {
        if (popupFreeCoins != null)
        {
            popupFreeCoins.Show(PlayerAccount.Instance.StartupInfo.earningsByWatchingAd);
        }
    }

    /// <summary>
    /// The callback is stored even if the popup reference is missing; it still runs when
    /// ClosePopupTapjoyEarnings is called.
    /// </summary>
    public void ShowPopupTapjoyEarnings(int points, OnPopupClose callback)
    {
        popupCloseCallback = callback;
        enableUIs(false);
        if (popupTapjoyEarnings != null)
        {
            popupTapjoyEarnings.Show(points);
        }
    }

    public void ClosePopupTapjoyEarnings()
    {
        enableUIs(true);
        if (popupTapjoyEarnings != null)
        {
            popupTapjoyEarnings.Close();
        }
        if (popupCloseCallback != null)
        {
            popupCloseCallback();
        }
    }

    public void ShowProcessing()
    {
        if (Processing != null)
        {
            enableUIs(false);
            Processing.SetActive(true);
        }
    }

    /// <summary>
    /// Can be called when the overlay is already hidden. It also resyncs the UI roots through
    /// activateUIs, even when Processing is unassigned.
    /// </summary>
    public void CloseProcessing()
    {
        if (Processing != null)
        {
            Processing.SetActive(false);
        }
        activateUIs();
        enableUIs(true);
    }

    public void ShowRetrievingPendingPayments()
    {
        if (RetrievingPendingPayments != null)
        {
            enableUIs(false);
            RetrievingPendingPayments.SetActive(true);
        }
    }

    public void CloseRetrievingPendingPayments()
    {
        if (RetrievingPendingPayments != null)
        {
            RetrievingPendingPayments.SetActive(false);
        }
        activateUIs();
        enableUIs(true);
    }

    public void SetMusicSoundInNormal()
    {
        SoundManager.MusicVolume = PlayerAccount.Instance.MusicVolume;
    }

    /// <summary>
    /// Halves the saved music volume while an overlay covers the menu; for example, 0.8 becomes
    /// 0.4. SetMusicSoundInNormal restores the full value.
    /// </summary>
    public void SetMusicSoundInHalf()
    {
        SoundManager.MusicVolume = PlayerAccount.Instance.MusicVolume/2f;
    }

    public void SetSoundFXWithPlayerAccountValue()
    {
        SoundManager.FxVolume = PlayerAccount.Instance.SoundFXVolume;
    }

    /// <summary>
    /// The text is shown in upper case. GoToMainMenu runs even if the popup reference is missing,
    /// so any error shown here sends the game back to the main menu.
    /// </summary>
    public void ShowErrorPopup(string text)
    {
        if (ErrorPopup != null)
        {
            ErrorPopup.gameObject.SetActive(true);
            ErrorPopup.SetDescription(text.ToUpper());
            enableUIs(false);
        }
        GoToMainMenu();
    }

    /// <summary>
    /// Full music volume is restored only when the game is back in the main menu.
    /// </summary>
    public void OnCloseErrorPopup()
    {
        activateUIs();
        if (CurrentGameState == GameState.MAIN_MENU)
        {
            SetMusicSoundInNormal();
        }
        enableUIs(true);
    }

    public void OnClosePopUpNotEnoughMoneyPopup()
    {
        activateUIs();
        if (PopUpNotEnoughMoney != null)
        {
            PopUpNotEnoughMoney.gameObject.SetActive(false);
            enableUIs(true);
        }
    }

    public void ForceRefresh()
    {
        if (OnRefreshData != null) OnRefreshData();
    }

    /// <summary>
    /// The token manager is started before any listener is registered. The listeners are registered
    /// before OnApplicationStart is dispatched, and the saved volumes are applied last.
    /// </summary>
    private void ApplicationStart()
    {
        TorvaDorTokenManager.Instance.Start();

        Debug.Log("[EVENT] OnApplicationStart");
        TorvaDorManager.Instance.OnAutoUpdate += OnAutoUpdate;
        TorvaDorManager.Instance.onTimeOut += OnTimeOut;
        GameEventDispatcher.AddListener("PlayerDie", OnPlayerDying);
        GameEventDispatcher.AddListener("PlayerDieFalling", OnPlayerDieFalling);
        GameEventDispatcher.AddListener("PlayerDieOnImpact", OnPlayerDie);
        GameEventDispatcher.AddListener("OnPlayerChangedWagon", onPlayerChangedWagon);
        GameEventDispatcher.AddListener("OnNotEnoughMoney", onNotEnoughMoney);
        GameEventDispatcher.AddListener("OnNotEnoughResurrects", onNotEnoughResurrects);
        GameEventDispatcher.AddListener("OnNotEnoughTorvaDorMoney", onNotEnoughTorvaDorMoney);
        GameEventDispatcher.AddListener("OnActionGameTrigger", onActionGameTrigger);
        GameEventDispatcher.AddListener("OnActionGameTutorialStepComplete", onActionGameTutorialStepComplete);
        GameEventDispatcher.AddListener("OnGameActionUnlockNextLevel", onGameActionUnlockNextLevel);
        GameEventDispatcher.AddListener("OnGameActionNewHighScore", onGameActionNewHighScore);
        GameEventDispatcher.AddListener("OnLevelRandomRaise", onLevelRandomRaise);
        GameEventDispatcher.Dispatch(this, new OnApplicationStart());
        SetMusicSoundInNormal();
        SetSoundFXWithPlayerAccountValue();
    }

    /// <summary>
    /// When quitting mid-run, OnActionGameEnd is dispatched before OnApplicationEnd, so listeners
    /// close the run first.
    /// </summary>
    private void ApplicationEnd()
    {
        TorvaDorManager.Instance.OnAutoUpdate -= OnAutoUpdate;
        if (CurrentGameState == GameState.ACTION_GAME)
        {
            Debug.Log("[EVENT] OnActionGameEnd");
            GameEventDispatcher.Dispatch(this, new OnActionGameEnd());
        }

        Debug.Log("[EVENT] OnApplicationEnd");
        GameEventDispatcher.Dispatch(this, new OnApplicationEnd());
    }

    /// <summary>
    /// Clears death state, fades into in-game music and unfreezes time. A money restart
    /// (RESTART_PLAY_FOR_MONEY) goes straight to ACTION_GAME with sub state PLAY_FOR_MONEY and no
    /// intro. Every other start stops the intro, resets the level and waits in INTRO_ACTION_GAME
    /// until OnEndIntro switches to ACTION_GAME.
    /// </summary>
    private void ActionGameStart()
    {
        Debug.Log("[EVENT] OnActionGameStart");

        playerDead = false;
        dieFallingTimer = 0;
        SoundManager.FadeOutMusic(1, MusicInGameStart);
        Time.timeScale = 1;

        // Example: Time.time 5000 and LastTimeRevive 1000 give 4000, which is at least 3600, so
        // FirstRevive becomes true again.
        if (Time.time - LastTimeRevive >= ReviveByAdCoolDown)
        {
            FirstRevive = true;
        }

        if (CurrentGameSubState == GameSubState.RESTART_PLAY_FOR_MONEY)
        {
            CurrentGameState = GameState.ACTION_GAME;
            CurrentGameSubState = GameSubState.PLAY_FOR_MONEY;
        }
        else
        {
            IntroManager.Instance.Stop(OnEndIntro);
            GameEventDispatcher.Dispatch(this, new OnActionGameReset(false, true));
            CurrentGameState = GameState.INTRO_ACTION_GAME;
        }
        activateUIs();
    }

    void MusicInGameStart()
    {
        SoundManager.FadeInMusic((int)SndIdJack.SND_MUSIC_IN_GAME, 1);
    }

    void MusicInGameMenuStart()
    {
        SoundManager.FadeInMusic((int)SndIdJack.SND_MUSIC_INTRO, 1);
    }

    /// <summary>
    /// Called when the intro stops. Switching the state first means listeners of OnActionGameStart
    /// see ACTION_GAME and the in-game UI is already on.
    /// </summary>
    private void OnEndIntro()
    {
        CurrentGameState = GameState.ACTION_GAME;
        activateUIs();
        GameEventDispatcher.Dispatch(this, new OnActionGameStart());
    }

    /// <summary>
    /// Moves into the revive state that matches the sub state. With any other sub state the game
    /// state is left as it is, but time is still frozen. Difficulty 0 to 3 maps to the labels
    /// below, and any other value gives an empty string. The session end is recorded before the UI
    /// resync and the OnActionGameEnd dispatch.
    /// </summary>
    private void ActionGameEnd()
    {
        Debug.Log("[EVENT] ActionGameEnd");
        dieFallingTimer = 0;

        string playMode = string.Empty;
        if (CurrentGameSubState == GameSubState.PLAY_FOR_FREE)
        {
            CurrentGameState = GameState.REVIVE_PLAY_FOR_FREE;
            RevivePlayForFree.SetActive(true);

            playMode = "Free";
        }
        else if (CurrentGameSubState == GameSubState.PLAY_FOR_MONEY)
        {
            CurrentGameState = GameState.REVIVE_PLAY_FOR_MONEY;
            RevivePlayForMoney.SetActive(true);
            playMode = "Money";
        }

        string playDifficulty = string.Empty;
        switch (PlayerAccount.Instance.CurrentDifficultyLevel)
        {
            case 0:
                playDifficulty = "Easy";
                break;
            case 1:
                playDifficulty = "Normal";
                break;
            case 2:
                playDifficulty = "Hard";
                break;
            case 3:
                playDifficulty = "Nightmare";
                break;
        }

        //this assumes that the player would die on the current rail, which is most likely
        string locationFellOn = TrainRandomManager2.Instance.CurrentChunk.originalChunkName;

        SessionManager.Instance.UpdateEndSessionEvents(playMode, playDifficulty, locationFellOn);

        activateUIs();
        Time.timeScale = 0;
        // Cleared so the next run's first wagon change does not call OnLeave on a unit from this
        // run.
        currentChunkUnit = null;
        GameEventDispatcher.Dispatch(this, new OnActionGameEnd());
    }

    private void ActionGameRevive()
    {
        CharHelper.ForceStateRun(); // Avoid weird animations when reviving in mid air
        // Forcing the run state first keeps a revive in mid-air from keeping its falling
        // animation.
        ActionGameReset(true);
    }

    /// <summary>
    /// A revive skips the cooldown refresh, so reviving never sets FirstRevive back to true by
    /// itself. Both paths respawn at the last checkpoint; coming from a results screen also resets
    /// the skin blink. Afterwards the game is in ACTION_GAME at full speed with animation and
    /// killing state cleared, and OnActionGameReset carries isRevive to listeners.
    /// </summary>
    private void ActionGameReset(bool isRevive = false)
    {
        Debug.Log(string.Format("[EVENT] OnActionGameReset"));
        playerDead = false;
        dieFallingTimer = 0;

        if (!isRevive && Time.time - LastTimeRevive >= ReviveByAdCoolDown)
        {
            FirstRevive = true;
        }

        if (CurrentGameState == GameState.RESULTS_PLAY_FOR_FREE || CurrentGameState == GameState.RESULTS_PLAY_FOR_MONEY)
        {
            CheckPointManager.RespawnOnLastCheckPoint(isRevive);
            CharHelper.GetCharSkin().ResetBlink();
        }
        else
        {
            CheckPointManager.RespawnOnLastCheckPoint(isRevive);
        }

        CurrentGameState = GameState.ACTION_GAME;
        activateUIs();
        Time.timeScale = 1;
        CharHelper.ResetAnimationFlags();
        CharHelper.ForceStateRun();
        CharHelper.GetCharStateMachine().cleanKillingState();
        GameEventDispatcher.Dispatch(this, new OnActionGameReset(isRevive, true));
    }

    /// <summary>
    /// The time scale is saved unless the game is already UNPAUSING. During the unpause countdown
    /// time is still 0, so saving then would lose the real value. Example: pause at 1, so
    /// lastTimeScale is 1; the countdown starts; Escape is pressed again; lastTimeScale stays 1
    /// instead of becoming 0.
    /// </summary>
    private void ActionGamePause()
    {
        Debug.Log("[EVENT] ActionGamePause");
        if (CurrentGameState != GameState.UNPAUSING)
        {
            lastTimeScale = Time.timeScale;
        }
        CurrentGameState = GameState.IGM;
        IGMenuUI.SetActive(true);
        activateUIs();
        Time.timeScale = 0;
        GameEventDispatcher.Dispatch(this, new OnActionGamePause());
    }

    /// <summary>
    /// Normally this enters UNPAUSING, which shows IGCountDown over the action UI, and
    /// ActionGameUnPauseEnd resumes play later. If the player is dead, or the saved scale was 0
    /// (for example, paused during a tutorial freeze), it resumes at once without a countdown.
    /// </summary>
    private void ActionGameUnPauseBegin()
    {
        Debug.Log("[EVENT] ActionGameStartUnPause");
        if (IsPlayerDead || lastTimeScale == 0)
        {
            ActionGameUnPauseEnd();
        }
        else
        {
            CurrentGameState = GameState.UNPAUSING;
            activateUIs();
        }
    }

    private void ActionGameUnPauseEnd()
    {
        Debug.Log("[EVENT] ActionGameUnPause");
        CurrentGameState = GameState.ACTION_GAME;
        activateUIs();
        // Restores the scale saved when pausing, not 1. A game paused during a tutorial freeze
        // therefore comes back still frozen.
        Time.timeScale = lastTimeScale;
        GameEventDispatcher.Dispatch(this, new OnActionGameUnPause());
    }

    /// <summary>
    /// The sub state is fixed here, so UIOnCharacterSelected later starts the run in that mode.
    /// </summary>
    private void ActionGoToSelectCharacter(GameSubState subState)
    {
        Debug.Log("[EVENT] ActionGoToSelectCharacter");
        CurrentGameSubState = subState;
        CurrentGameState = GameState.SELECT_CHARACTER;
        SelectCharacterUI.SetActive(true);
        activateUIs();
        SetMusicSoundInHalf();
    }

    /// <summary>
    /// In money play, leaving reveals outstanding tokens first and then goes to the main menu.
    /// Otherwise it goes straight back.
    /// </summary>
    private void ActionShowConfirmationPopupGoToMainMenu()
    {
        Debug.Log("[EVENT] ActionShowConfirmationPopupGoToMainMenu");
        if (CurrentGameSubState == GameSubState.PLAY_FOR_MONEY)
        {
            popupConfirmation.Show(
                "Looking to take a break? Don't worry, any winnings left to be uncovered will be here when you get back.",
                RevealTokensAndGotoMainMenu);
        }
        else
        {
            popupConfirmation.Show("RETURN TO MAIN MENU?", GoToMainMenu);
        }
    }

    private void ActionShowConfirmationPopupApplicationQuit()
    {
        Debug.Log("[EVENT] ActionShowConfirmationPopupApplicationQuit");
        // The reassuring text is added only while unrevealed tokens remain.
        if (TorvaDorTokenManager.Instance.TokensCount > 0)
        {
            popupConfirmation.Show("DO YOU WANT TO CLOSE THE GAME?",
                "Looking to take a break? Don't worry, any winnings left to be uncovered will be here when you get back.",
                ActionApplicationQuit);
        }
        else
        {
            popupConfirmation.Show("DO YOU WANT TO CLOSE THE GAME?", ActionApplicationQuit);
        }
    }

    /// <summary>
    /// Music is switched to the intro track only when that track is not already playing. The
    /// player, checkpoint, movement and level are reset with OnActionGameReset(false, false), the
    /// intro restarts, the camera goes to INTRO mode and time runs at 1. OnActionBackToMainMenu is
    /// dispatched last, after all of that.
    /// </summary>
    private void ActionGoToMainMenu()
    {
        if (!startAuth && !Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(OnAuth);
        }
        CharHelper.ReloadPlayer();
        playerDead = false;
        dieFallingTimer = 0;
        Debug.Log("[EVENT] ActionGoToMainMenu");
        if (!SoundManager.IsPlayingMusic() || SoundManager.CurrentMusicId != (int)SndIdJack.SND_MUSIC_INTRO)
        {
            SoundManager.FadeOutMusic(1, MusicInGameMenuStart);
        }
        SetMusicSoundInNormal();
        CurrentGameSubState = GameSubState.NONE;
        CurrentGameState = GameState.MAIN_MENU;
        activateUIs();
        CheckPointManager.RespawnOnLastCheckPoint();
        MovementHelper.ResetHelper();
        CharHelper.GetCharStateMachine().cleanKillingState();
        CharHelper.GetCharSkin().ResetBlink();
        GameEventDispatcher.Dispatch(this, new OnActionGameReset(false, false));

        IntroManager.Instance.RestartIntro();
        CameraMovement.SwitchMode(FredCamera.Mode.INTRO);
        Time.timeScale = 1;
        GameEventDispatcher.Dispatch(this, new OnActionBackToMainMenu());
    }

    /// <summary>
    /// Set whatever the result, so a failed attempt is not retried from the main menu. Achievements
    /// are synced only when authentication succeeds.
    /// </summary>
    private void OnAuth(bool auth)
    {
        startAuth = true;
        if (auth)
        {
            AchievementsManager.Instance.Sync();
        }
        Debug.Log("Social Auth: " + auth);
    }

    private void ActionApplicationQuit()
    {
        Application.Quit();
    }

    private void ActionGoToSettings()
    {
        Debug.Log("[EVENT] ActionGoToSettings");
        CurrentGameState = GameState.SETTINGS;
        popupSettings.gameObject.SetActive(true);
        activateUIs();
        SetMusicSoundInHalf();
    }

    public void ActionGoToCheatMenu()
    {
    }

    private void ActionGoToHowToPlay()
    {
        Debug.Log("[EVENT] ActionGoToHowToPlay");
        popupHowToPlay.gameObject.SetActive(true);
        activateUIs();
        SetMusicSoundInHalf();
    }

    /// <summary>
    /// Both paths show processing and end in OnUpdateAccount: a logged-in user gets an account
    /// refresh, and anyone else goes through Login and OnLoginStatusChange first.
    /// </summary>
    private void ActionGameTorvaDorLogin()
    {
        Debug.Log("[EVENT] ActionGameTorvaDorLogin");
        if (CurrentGameState == GameState.MAIN_MENU)
        {
            SetMusicSoundInHalf();
        }

        if (TorvaDorManager.Instance.IsLoggedIn)
        {
            ShowProcessing();
            TorvaDorManager.Instance.UpdateAccount(OnUpdateAccount, OnError);
        }
        else
        {
            ShowProcessing();
            TorvaDorManager.Instance.Login(OnLoginStatusChange, OnError);
        }
    }

    /// <summary>
    /// Processing stays up until the profile view reports closing through OnCloseViewProfile.
    /// </summary>
    private void ActionGameTorvaDorViewProfile()
    {
        if (IsInternetConnectionAvailable())
        {
            Debug.Log("[EVENT] ActionGameTorvaDorViewProfile");
            ShowProcessing();
            TorvaDorManager.Instance.ViewProfile(OnCloseViewProfile);
        }
        else
        {
            ShowPopupNoInternetConnection();
        }
    }

    /// <summary>
    /// An incentive is offered first; OnShowIncentive then decides whether a "player_die" event
    /// comes before the results screen.
    /// </summary>
    private void ActionShowResults()
    {
        Debug.Log("[EVENT] ActionShowResults");
        IncentivesManager.Instance.ShowIncentive(OnShowIncentive);
    }

    void OnShowIncentive(bool shown)
    {
        // Results come straight away when an incentive was shown, startup info is missing, ads
        // after losing are off, the run was for money, or the game is running in the editor.
        // Otherwise they wait for the event to be sent.
        if (shown ||
            PlayerAccount.Instance.StartupInfo == null ||
            !PlayerAccount.Instance.StartupInfo.showAdAfterLosing ||
            CurrentGameSubState == GameSubState.PLAY_FOR_MONEY ||
            Application.isEditor)
        {
            ForceShowResults();
        }
        else
        {
            TapjoyEventsManager.eventSent += OnPlayerDieEventSent; 
            TapjoyEventsManager.SendEventAndShow("player_die");
        }
    }

    void OnPlayerDieEventSent()
    {
        // Unsubscribing first keeps a later eventSent from opening the results again.
        TapjoyEventsManager.eventSent -= OnPlayerDieEventSent;
        ForceShowResults();    
    }

    /// <summary>
    /// Free play freezes time behind the results. Money play keeps time at 1. Any other sub state
    /// only resets the blink and resyncs the UI.
    /// </summary>
    public void ForceShowResults()
    {
        CharHelper.GetCharSkin().ResetBlink();
        if (CurrentGameSubState == GameSubState.PLAY_FOR_FREE)
        {
            Time.timeScale = 0;
            CurrentGameState = GameState.RESULTS_PLAY_FOR_FREE;
            ResultsPlayForFree.SetActive(true);
        }
        else if (CurrentGameSubState == GameSubState.PLAY_FOR_MONEY)
        {
            Time.timeScale = 1;
            CurrentGameState = GameState.RESULTS_PLAY_FOR_MONEY;
            ResultsPlayForMoney.SetActive(true);
        }
        activateUIs();
    }

    /// <summary>
    /// Pickups are recycled and free tokens collected before revealing. The flag only chooses which
    /// callback runs afterwards, and both callbacks close processing.
    /// </summary>
    private void ActionRevealTokens(bool GotoMainMenu)
    {
        ShowProcessing();

        TrainRandomManager2.Instance.RecyclePickups();

        TorvaDorTokenManager.Instance.PickupAllFreeTokens();
        if (GotoMainMenu)
        {
            TorvaDorTokenManager.Instance.RevealTokens(OnEndRevealingGoToMainMenu);
        }
        else
        {
            TorvaDorTokenManager.Instance.RevealTokens(OnEndRevealing);
        }
    }

    public void ActionBackShop()
    {
        Shop.Instance.UnselectAll();
        ShopScreen.ActionBack();
    }

    public void ActionGoToShop(ShopState shopType, bool isCategoriesEnable = true,
        ShopItemType type = ShopItemType.NONE, string selectItemId = null)
    {
        // Desde donde se invoca ahora siempre es desde el MainMenu
        // esto se deja por si hay que cambiar en un futuro
        if (CurrentGameState == GameState.MAIN_MENU)
        {
            SetMusicSoundInHalf();
        }
        // The item is preselected before the category opens, so the screen shows it selected on
        // entry.
        if (selectItemId != null)
        {
            Shop.Instance.SetSelectItem(type, selectItemId, true);
        }
        ShopScreen.ActionGoToShopByCategory(shopType);
        if (!isCategoriesEnable)
        {
            ShopScreen.DisableBackCategories();
        }
        activateUIs();
    }

    public void ActionCloseShop()
    {
        Shop.Instance.UnselectAll();
        // Desde donde se invoca ahora siempre es desde el MainMenu
        // esto se deja por si hay que cambiar en un futuro
        if (CurrentGameState == GameState.MAIN_MENU)
        {
            SetMusicSoundInNormal();
        }
        ShopScreen.ActionClose();

        activateUIs();
    }

    /// <summary>
    /// Only allowed from the main menu. The money UI is hidden and the stake is zeroed before the
    /// run starts.
    /// </summary>
    public void PlayForFree()
    {
        currentBet = 0;
        if (CurrentGameState == GameState.MAIN_MENU)
        {
            ActionGameTorvaDorMoneyUI.SetActive(false);
            CurrentGameSubState = GameSubState.PLAY_FOR_FREE;
            ActionGameStart();
        }
        else
        {
            Debug.LogError("ActionGameStart cannot be called if the game state is not MAIN_MENU");
        }
    }

    public void UIOnCharacterSelected()
    {
        if (CurrentGameState == GameState.SELECT_CHARACTER)
        {
            ActionGameStart();
        }
    }

    /// <summary>
    /// Returns true only when a PlayToken request has been started. It needs the TORVADOR_LOGGEDIN
    /// state or a revive, a bet above 0 and enough balance; a bet of 0 returns false silently. A
    /// revive also needs room for the revive cost: with a bet of 1.0 and a balance of 1.2, 1.25 is
    /// above 1.2, so OnNotEnoughTorvaDorMoney is dispatched.
    /// </summary>
    public bool TryToPlayForMoney(bool isRevive)
    {
        float currentBetValue = currentBet;

        if (IsInternetConnectionAvailable())
        {
            if (CurrentGameState == GameState.TORVADOR_LOGGEDIN || isRevive)
            {
                if (currentBetValue > 0)
                {
                    if (currentBetValue > Instance.Account.balances.availableGameplayBalance ||
                        (isRevive &&
                         currentBetValue + ReviveCostTorvador > Instance.Account.balances.availableGameplayBalance))
                    {
                        GameEventDispatcher.Dispatch("OnNotEnoughTorvaDorMoney", new OnNotEnoughTorvaDorMoney());
                    }
                    else
                    {
                        PlayForMoney(isRevive);
                        return true;
                    }
                }
            }
            else
            {
                Debug.LogError("ActionGameStart cannot be called if the game state is not TORVADOR_LOGGEDIN");
            }
        }
        else
        {
            ShowPopupNoInternetConnection();
        }
        return false;
    }

    /// <summary>
    /// A revive raises the stake by the revive cost through Bet, so listeners refresh. A new run
    /// stores LastBet and sets NextPlayForMoneyWithOutCharge before the request. While that flag
    /// stays set, OnUpdateAccount calls OnPlayToken with no tokens instead of showing the logged-in
    /// screen; only OnPlayToken clears it.
    /// </summary>
    void PlayForMoney(bool isRevive)
    {
        float cb = 0;
        ShowProcessing();
        if (isRevive)
        {
            Bet(currentBet + ReviveCostTorvador);
            cb = currentBet;
        }
        else
        {
            cb = currentBet;
            PlayerAccount.Instance.NextPlayForMoneyWithOutCharge = true;
            PlayerAccount.Instance.LastBet = currentBet;
            PlayerAccount.Instance.Save();
        }

        logCurrentBet = cb;

        IsReviving = isRevive;

        // The denomination depends on the stake: up to 3 gives 0.25, up to 5 gives 1, up to 10
        // gives 2 when even and 1 otherwise. Above 10, the first divisor out of 5, 3 and 2 wins,
        // with 1 as the fallback. Examples: 8 gives 2, 15 gives 5, 12 gives 3, 7.5 gives 1.
        float tokenDeno = 0.25f;
        if (cb <= 3.0f)
        {
            tokenDeno = 0.25f;
        }
        else if (cb <= 5.0f)
        {
            tokenDeno = 1;
        }
        else if (cb <= 10)
        {
            if (cb%2 == 0)
            {
                tokenDeno = 2;
            }
            else
            {
                tokenDeno = 1;
            }
        }
        else
        {
            if (cb%5 == 0)
            {
                tokenDeno = 5;
            }
            else if (cb%3 == 0)
            {
                tokenDeno = 3;
            }
            else if (cb%2 == 0)
            {
                tokenDeno = 2;
            }
            else
            {
                tokenDeno = 1;
            }
        }

        // The count divides the revive cost, not the stake, and is truncated with a minimum of 1.
        // With the default 0.25: a denomination of 0.25 gives 1, and a denomination of 2 gives 0,
        // which is raised to 1.
        int quant = (int)(ReviveCostTorvador/tokenDeno);
        if (quant == 0)
        {
            quant = 1;
        }
        TorvaDorManager.Instance.PlayToken(tokenDeno, quant, OnPlayToken, OnPlayTokenError);
    }

    /// <summary>
    /// From a results or revive screen, the character is respawned and the level reset before
    /// logging in. From the main menu, the money UI is shown and the sub state is set. In both
    /// cases the stake comes from LastBet, and the flow continues in OnUpdateAccount.
    /// </summary>
    public void PlayForMoney()
    {
        if (IsInternetConnectionAvailable())
        {
            if (CurrentGameState == GameState.RESULTS_PLAY_FOR_FREE ||
                CurrentGameState == GameState.RESULTS_PLAY_FOR_MONEY ||
                CurrentGameState == GameState.REVIVE_PLAY_FOR_MONEY)
            {
                CheckPointManager.RespawnOnLastCheckPoint(false);
                CharHelper.GetCharStateMachine().cleanKillingState();

                GameEventDispatcher.Dispatch(this, new OnActionGameReset(false, true));

                currentBet = PlayerAccount.Instance.LastBet;
                ActionGameTorvaDorLogin();
            }
            else if (CurrentGameState == GameState.MAIN_MENU)
            {
                currentBet = PlayerAccount.Instance.LastBet;
                ActionGameTorvaDorMoneyUI.SetActive(true);
                CurrentGameSubState = GameSubState.PLAY_FOR_MONEY;
                ActionGameTorvaDorLogin();
            }
            else
            {
                Debug.LogError("ActionGameStart cannot be called if the game state is not MAIN_MENU");
            }
        }
        else
        {
            ShowPopupNoInternetConnection();
        }
    }


    /// <summary>
    /// Leaves the logged-in screen for the main menu and clears the sub state.
    /// </summary>
    public void Back()
    {
        if (CurrentGameState == GameState.TORVADOR_LOGGEDIN)
        {
            CurrentGameSubState = GameSubState.NONE;
            CurrentGameState = GameState.MAIN_MENU;
            activateUIs();
        }
        else
        {
            Debug.LogError("ActionGameStart cannot be called if the game state is not MAIN_MENU");
        }
    }

    public void TorvaDorLogout()
    {
        // The stake is cleared even when the state check below fails.
        currentBet = 0;
        if (CurrentGameState == GameState.TORVADOR_LOGGEDIN)
        {
            CurrentGameSubState = GameSubState.NONE;
        }
        else
        {
            Debug.LogError("ActionGameStart cannot be called if the game state is not MAIN_MENU");
        }
    }

    /// <summary>
    /// Logs out a logged-in user, or cancels a login still in progress, then returns to the main
    /// menu. OnError and OnTimeOut also come here.
    /// </summary>
    public void TorvaDorCancelProcessing()
    {
        if (TorvaDorManager.Instance.IsLoggedIn)
        {
            TorvaDorManager.Instance.Logout(null, null);
        }
        else
        {
            TorvaDorManager.Instance.LoginStatusChangedCancel();
        }
        CloseProcessing();
        CurrentGameSubState = GameSubState.NONE;
        GoToMainMenu();
    }

    public void ResetGame()
    {
        ActionGameReset();
    }

    public void ReviveForWatchVideoAd()
    {
        ActionGameRevive();
    }

    public void RevivePlay4SelectPlayer()
    {
        ActionGameRevive();
        CharHelper.GetCharStateMachine().ChangedAvatar();
    }

    /// <summary>
    /// The soft-currency cost is read before the free check, but it is charged only when a free
    /// revive is not allowed. Example: a cost of 200 with 150 soft currency dispatches
    /// OnNotEnoughMoney and returns false. With 250, it leaves 50, saves the account, refreshes
    /// listeners and revives.
    /// </summary>
    public bool RevivePlay4Free()
    {
        int reviveCost = ScoreManager.Instance.GetReviveCostByGameCoins();
        if (ScoreManager.Instance.CanReviveForFree())
        {
            ActionGameRevive();
            return true;
        }
        else
        {
            if (reviveCost <= PlayerAccount.Instance.SoftCurrency)
            {
                PlayerAccount.Instance.SoftCurrency -= reviveCost;
                PlayerAccount.Instance.Save();
                Instance.ForceRefresh();
                ActionGameRevive();
                return true;
            }
            else
            {
                GameEventDispatcher.Dispatch("OnNotEnoughMoney", new OnNotEnoughMoney(ShopCurrencyType.SOFT));
                return false;
            }
        }
    }

    public bool RevivePlay4Money()
    {
        if (ScoreManager.Instance.CanReviveForFree())
        {
            ActionGameRevive();
            return true;
        }
        else
        {
            // True here means the PlayToken request started. The revive itself happens later in
            // OnPlayToken, because IsReviving is set.
            bool successful = TryToPlayForMoney(true);
            return successful;
        }
    }


    public void ShowResults()
    {
        ActionShowResults();
    }

    public void RevealTokens()
    {
        ActionRevealTokens(false);
    }

    public void RevealTokensAndGotoMainMenu()
    {
        ActionRevealTokens(true);
    }

    public void PauseGame()
    {
        ActionGamePause();
    }

    public void UnPauseGameBegin()
    {
        ActionGameUnPauseBegin();
    }

    public void UnPauseGameEnd()
    {
        ActionGameUnPauseEnd();
    }

    public void GoToMainMenu()
    {
        ActionGoToMainMenu();
    }

    public void ApplicationQuit()
    {
        ActionApplicationQuit();
    }

    public void ShowConfirmationPopupGoToMainMenu()
    {
        ActionShowConfirmationPopupGoToMainMenu();
    }

    public void UIOpenCharSelection()
    {
        ActionGoToSelectCharacter(GameSubState.PLAY_FOR_FREE);
    }

    /// <summary>
    /// An unauthenticated user is authenticated first, and the leaderboard opens only if that
    /// succeeds.
    /// </summary>
    public void UIShowLeaderboards()
    {
        if (!IsInternetConnectionAvailable())
        {
            ShowPopupNoInternetConnection();
            return;
        }

        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(OnShowLeaderboardAuth);
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    void OnShowLeaderboardAuth(bool res)
    {
        if (res)
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void UIShowAchievements()
    {
        if (!IsInternetConnectionAvailable())
        {
            ShowPopupNoInternetConnection();
            return;
        }

        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(OnShowAchievementsAuth);
        }
        else
        {
            if (PopupAchievements != null)
            {
                PopupAchievements.Show();
            }
        }
    }

    /// <summary>
    /// Also resyncs the UI roots and re-enables the UI, even when the popup reference is missing.
    /// </summary>
    public void CloseAchievements()
    {
        if (PopupAchievements != null)
        {
            PopupAchievements.Close();
        }
        activateUIs();
        enableUIs(true);
    }

    void OnShowAchievementsAuth(bool res)
    {
        if (res)
        {
            if (PopupAchievements != null)
            {
                enableUIs(false);
                PopupAchievements.Show();
            }
        }
    }

    public void UIOnGoToShop()
    {
        ActionGoToShop(ShopState.CATEGORIES);
    }

    public void UIOnGoToSettings()
    {
        ActionGoToSettings();
    }

    public void UIOnGoToHowToPlay()
    {
        ActionGoToHowToPlay();
    }

    public void UIOnActionBackShop()
    {
        ActionBackShop();
    }

    public void UIOnCloseShop()
    {
        ActionBackShop();
    }

    public void UIOnGoToTorvaDorViewProfile()
    {
        ActionGameTorvaDorViewProfile();
    }

    public void UIOnCancelTorvaDorProcessing()
    {
        TorvaDorCancelProcessing();
    }

    public void UIOnShowPopupChangeDifficulty()
    {
        ActionShowPopupChangeDifficulty();
    }

    public void UIOnShowPopupAbout()
    {
        ActionShowPopupAbout();
    }

    public void UIOnShowPopupCheatConsole()
    {
        ActionShowPopupCheatConsole();
    }

    /// <summary>
    /// Each managed root is active only in its matching state, and the debug overlay also needs
    /// EnableDebugGUI. The action UI stays on during UNPAUSING so the countdown appears over the
    /// play field. The pause, character-select, revive and results roots are not handled here;
    /// their own Action methods turn them on.
    /// </summary>
    private void activateUIs()
    {
        if (MainMenuUI != null)
        {
            MainMenuUI.SetActive(CurrentGameState == GameState.MAIN_MENU);
        }
        if (DebugInfoUI != null)
        {
            DebugInfoUI.SetActive(CurrentGameState == GameState.ACTION_GAME && EnableDebugGUI);
        }
        if (actionGameUI != null)
        {
            actionGameUI.gameObject.SetActive(CurrentGameState == GameState.ACTION_GAME ||
                                              CurrentGameState == GameState.UNPAUSING);
        }
        if (GameOverUI != null)
        {
            GameOverUI.SetActive(CurrentGameState == GameState.GAME_OVER);
        }
        if (IGCountDown != null)
        {
            IGCountDown.gameObject.SetActive(CurrentGameState == GameState.UNPAUSING);
        }
    }

    private void enableUIs(bool enable)
    {
    }

    /// <summary>
    /// Toggles the enabled flag of every Button under the object. GetComponentsInChildren without
    /// arguments returns components on active objects only.
    /// </summary>
    private void enableButton(GameObject uiGO, bool enable)
    {
        if (uiGO)
        {
            UnityEngine.UI.Button[] buttons = uiGO.GetComponentsInChildren<UnityEngine.UI.Button>();
            if (buttons != null)
            {
                foreach (UnityEngine.UI.Button btn in buttons)
                {
                    btn.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// The event is cast to OnPlayerChangedWagon without a check. The old unit receives OnLeave
    /// before the new one receives OnEnter.
    /// </summary>
    private void onPlayerChangedWagon(object sender, GameEvent e)
    {
        if (currentChunkUnit != null)
        {
            currentChunkUnit.OnLeave();
        }
        LevelChunkUnit unit = ((OnPlayerChangedWagon) e).unit;
        unit.OnEnter();
        currentChunkUnit = unit;
    }

    private void onNotEnoughMoney(object sender, GameEvent e)
    {
        if (PopUpNotEnoughMoney)
        {
            PopUpNotEnoughMoney.ShowNotEnoughMoney(sender, e);
        }
    }

    private void onNotEnoughResurrects(object sender, GameEvent e)
    {
        if (PopUpNotEnoughMoney)
        {
            PopUpNotEnoughMoney.ShowNotEnoughResurrects();
        }
    }

    private void onNotEnoughTorvaDorMoney(object sender, GameEvent e)
    {
        if (PopUpNotEnoughMoney)
        {
            PopUpNotEnoughMoney.ShowNotEnoughTorvaDorMoney();
        }
    }

    /// <summary>
    /// A first-time user goes straight into a free run, and the flag is cleared and saved so this
    /// happens only once. Everyone else lands in the main menu.
    /// </summary>
    private void onActionGameFinshedToInitialize(object sender, GameEvent e)
    {
        if (PlayerAccount.Instance.FirstUserFlow)
        {
            PlayForFree();
            PlayerAccount.Instance.FirstUserFlow = false;
            PlayerAccount.Instance.Save();
        }
        else
        {
            GoToMainMenu();
        }
    }

    /// <summary>
    /// A tutorial trigger freezes time until onActionGameTutorialStepComplete sets it back to 1.
    /// </summary>
    private void onActionGameTrigger(object sender, GameEvent e)
    {
        OnActionGameTrigger trigger = e as OnActionGameTrigger;
        switch (trigger.triggerType)
        {
            case TriggerType.TutorialDrag:
                Time.timeScale = 0f;
                actionGameUI.ActiveTutorial(TutorialType.Drag);
                break;
            case TriggerType.TutorialJump:
                Time.timeScale = 0f;
                actionGameUI.ActiveTutorial(TutorialType.Jump);
                break;
        }
    }

    /// <summary>
    /// Time is unfrozen before the state switch. Only the drag step shows a completion notice.
    /// </summary>
    public void onActionGameTutorialStepComplete(object sender, GameEvent e)
    {
        Time.timeScale = 1f;

        OnActionGameTutorialStepComplete action = e as OnActionGameTutorialStepComplete;
        CharStateMachine stateManager = CharHelper.GetCharStateMachine();
        switch (action.tutorialType)
        {
            case TutorialType.Drag:
                stateManager.SwitchTo(ActionCode.DRAGGING);
                NotificationManager.Instance.ShowNotification("Training Complete!");
                break;
            case TutorialType.Jump:
                stateManager.SwitchTo(ActionCode.JUMPING);
                break;
        }
    }

    private void onGameActionUnlockNextLevel(object sender, GameEvent e)
    {
        NotificationManager.Instance.ShowNotification("NEW DIFFICULTY LEVEL UNLOCKED!");
    }

    private void onGameActionNewHighScore(object sender, GameEvent e)
    {
        NotificationManager.Instance.ShowNotification("NEW HIGHSCORE!");
    }

    /// <summary>
    /// These checks dereference their fields directly, so each popup must be assigned before they
    /// are called. Update calls most of them whenever Escape is released.
    /// </summary>
    public bool IsActiveShop()
    {
        return (ShopScreen.IsActivate());
    }

    public bool IsActivePopUpNotEnoughMoney()
    {
        return (PopUpNotEnoughMoney.gameObject.activeSelf);
    }

    public bool IsActivePopupInfoCharacter()
    {
        return (popupInfoCharacter.gameObject.activeSelf);
    }

    public bool IsActivePopupInfoSkill()
    {
        return (popupInfoSkill.gameObject.activeSelf);
    }
    public bool IsActivePopupConfirmation()
    {
        return (popupConfirmation.gameObject.activeSelf);
    }

    public bool IsActivePopupNoInternetConnection()
    {
        return (popupNoInternetConnection.gameObject.activeSelf);
    }

    public bool IsActivePopupChangeDifficulty()
    {
        return popupChangeDifficulty.gameObject.activeSelf;
    }

    public bool IsActivePopupAbout()
    {
        return popupAbout.gameObject.activeSelf;
    }

    public bool IsActivePopupCheatConsole()
    {
        return popupCheatConsole.gameObject.activeSelf;
    }

    public bool IsActivePopupCheatConsoleResult()
    {
        return popupCheatConsoleResult.gameObject.activeSelf;
    }

    public bool IsActivePopupHowToPlay()
    {
        return popupHowToPlay.gameObject.activeSelf;
    }

    public bool IsActiveProcessing()
    {
        return Processing.activeSelf;
    }

    public bool IsActivePopupTorvaDorLoggedIn()
    {
        return TorvaDorLoggedIn.activeSelf;
    }

    public bool IsActivePopupErrorPopup()
    {
        return ErrorPopup.gameObject.activeSelf;
    }

    public bool IsActivePopupTapjoyEarnings()
    {
        return popupTapjoyEarnings.gameObject.activeSelf;
    }


    public bool IsActivePopupFreeCoins()
    {
        return popupFreeCoins.gameObject.activeSelf;
    }

    public bool IsActivePopupAchievements()
    {
        return PopupAchievements.gameObject.activeSelf;
    }

    public void BarCurrencySetActive(bool isActive)
    {
        if (BarCurrency != null)
        {
            BarCurrency.SetActive(isActive);
        }
    }

    public bool IsInternetConnectionAvailable()
    {
        return !(Application.internetReachability == NetworkReachability.NotReachable);
    }

    public void ShowPopupNoInternetConnection()
    {
        if (popupNoInternetConnection)
        {
            popupNoInternetConnection.Show();
        }
    }

    public void ActionShowPopupChangeDifficulty()
    {
        if (popupChangeDifficulty)
        {
            popupChangeDifficulty.gameObject.SetActive(true);
        }
    }

    public void ActionShowPopupAbout()
    {
        if (popupAbout)
        {
            popupAbout.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Moving into CHEAT_CONSOLE turns the menu and action UI off through activateUIs.
    /// </summary>
    public void ActionShowPopupCheatConsole()
    {
        if (popupCheatConsole)
        {
            popupCheatConsole.gameObject.SetActive(true);
        }
        CurrentGameState = GameState.CHEAT_CONSOLE;
        activateUIs();
    }

    public void ActionShowPopupCheatConsoleResult(string description)
    {
        if (popupCheatConsoleResult)
        {
            popupCheatConsoleResult.Show(description);
        }
    }

    /// <summary>
    /// If the user logged out while waiting, nothing happens. Otherwise the uncharged-play flag is
    /// cleared and saved, the tokens are queued, the bet is logged, and the run either revives or
    /// starts according to IsReviving. OnUpdateAccount also calls this with an empty array.
    /// </summary>
    private void OnPlayToken(torvaDor.Data.Token[] tokens)
    {
        if (!TorvaDorManager.Instance.IsLoggedIn)
        {
            return;
        }

        PlayerAccount.Instance.NextPlayForMoneyWithOutCharge = false;
        PlayerAccount.Instance.Save();

        CloseProcessing();
        Debug.Log("OnPlayToken: " + tokens.Length);
        TorvaDorTokenManager.Instance.PushTokens(tokens);
        if (OnRefreshData != null) OnRefreshData();

        // register "STA_PLAY_FOR_MONEY" event 
        Dictionary<string, object> stat = new Dictionary<string, object>();
        stat["Bet"] = logCurrentBet;
        StatsManager.LogCustomEvent("STA_PLAY_FOR_MONEY", stat);

        // Continue with the game
        if (IsReviving)
        {
            ActionGameRevive();
        }
        else
        {
            ActionGameStart();
        }
    }

    private void OnPlayTokenError(string error)
    {
        CloseProcessing();
        Debug.Log("OnPlayTokenError: " + error);
        ShowErrorPopup("An unknown error occurred.");
    }

    /// <summary>
    /// Any status other than LoggedIn or LoggingIn is treated as a cancelled login. LoggedIn moves
    /// on to the account refresh, and LoggingIn waits for the next status.
    /// </summary>
    private void OnLoginStatusChange(torvaDor.TorvaDorManager.LoginStatus loginStatus)
    {
        Debug.Log("OnLoginStatusChange: " + loginStatus.ToString());
        if ((loginStatus != torvaDor.TorvaDorManager.LoginStatus.LoggedIn) &&
            (loginStatus != torvaDor.TorvaDorManager.LoginStatus.LoggingIn))
        {
            CloseProcessing();
            ShowErrorPopup("User cancelled login.");
        }
        else
        {
            if (loginStatus == torvaDor.TorvaDorManager.LoginStatus.LoggedIn)
            {
                TorvaDorManager.Instance.UpdateAccount(OnUpdateAccount, OnError);
            }
            else if (loginStatus != torvaDor.TorvaDorManager.LoginStatus.LoggingIn)
            {
                CloseProcessing();
                ShowErrorPopup("Error trying to login.");
            }
        }
    }

    /// <summary>
    /// If the user is no longer logged in, this returns to the main menu. Coming from a results or
    /// revive screen sets RESTART_PLAY_FOR_MONEY, so the next ActionGameStart skips the intro. The
    /// state becomes TORVADOR_LOGGEDIN, which TryToPlayForMoney requires. A pending uncharged play
    /// starts at once; otherwise the logged-in screen lets the player choose.
    /// </summary>
    private void OnUpdateAccount(torvaDor.Data.Account account)
    {
        Debug.Log("OnUpdateAccount:" + account);
        if (!TorvaDorManager.Instance.IsLoggedIn)
        {
            CloseProcessing();
            GoToMainMenu();
            return;
        }

        this.account = account;
        CloseProcessing();
        if (CurrentGameState == GameState.RESULTS_PLAY_FOR_FREE ||
            CurrentGameState == GameState.RESULTS_PLAY_FOR_MONEY || CurrentGameState == GameState.REVIVE_PLAY_FOR_MONEY)
        {
            ActionGameTorvaDorMoneyUI.SetActive(true);
            CurrentGameSubState = GameSubState.RESTART_PLAY_FOR_MONEY;
        }
        CurrentGameState = GameState.TORVADOR_LOGGEDIN;

        if (PlayerAccount.Instance.NextPlayForMoneyWithOutCharge)
        {
            OnPlayToken(new Token[0]);
        }
        else
        {
            TorvaDorLoggedIn.SetActive(true);
        }


        activateUIs();

        // Shown only once: the flag is cleared before the how-to-play popup opens.
        if (PlayerAccount.Instance.FirstUserPlayForMoney)
        {
            PlayerAccount.Instance.ClearFirstUserPlayFormMoneyFlag();
            popupHowToPlay.ShowPage(4);
        }

        if (OnRefreshData != null) OnRefreshData();
    }

    /// <summary>
    /// Replaces the account and refreshes listeners without touching game state.
    /// </summary>
    private void OnAutoUpdate(torvaDor.Data.Account account)
    {
        Debug.Log("OnAutoUpdate:" + account);

        this.account = account;
        if (OnRefreshData != null) OnRefreshData();
    }

    /// <summary>
    /// ShowErrorPopup already returns to the main menu; TorvaDorCancelProcessing then logs out or
    /// cancels the login and returns there again.
    /// </summary>
    private void OnError(string error)
    {
        Debug.Log("OnError: " + error);
        ShowErrorPopup("An unkonwn error occurred.");
        TorvaDorCancelProcessing();
    }

    private void OnEndRevealing(bool res, string error)
    {
        CloseProcessing();
        ActionShowResults();
    }

    private void OnEndRevealingGoToMainMenu(bool res, string error)
    {
        CloseProcessing();
        GoToMainMenu();
    }

    /// <summary>
    /// Stays silent at a score of 50 or less, or when the raise was forced. For example, a score of
    /// 40 plays nothing, while 60 with forced false plays the sound and shows the notice.
    /// </summary>
    private void onLevelRandomRaise(object sender, GameEvent e)
    {
        if (ScoreManager.Instance.Score > 50 && !((OnLevelRandomRaise) e).forced)
        {
            SoundManager.PlaySound(SndId.SND_LEVEL_UP);
            NotificationManager.Instance.ShowNotification(String.Format("DIFFICULTY INCREASED!"));
        }
    }

    private void OnCloseViewProfile()
    {
        CloseProcessing();
    }

    /// <summary>
    /// A timeout is handled exactly like the user pressing cancel on the processing overlay.
    /// </summary>
    private void OnTimeOut()
    {
        UIOnCancelTorvaDorProcessing();
    }
}
