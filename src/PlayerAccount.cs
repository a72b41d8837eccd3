/*
 * Keeps the player's profile in memory and persists it to Unity PlayerPrefs under short string
 * keys. The lazily created singleton behind Instance loads every value on first access, falling
 * back to defaults on a fresh install. Callers change the properties, then call Save, which first
 * runs Validate and then writes everything back, including the Shop's state, before flushing.
 * Validate is the one rule shared by load and save: currency is kept non-negative, and the skin
 * must be one the Shop reports as bought. Clean wipes every stored preference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerAccount
{

#region Keys

	/// <summary>
	/// These strings are the on-device storage keys, so renaming one makes previously saved values
	/// unreachable and Load falls back to its default.
	/// </summary>
	private const string CharacterSkinKey = "sk";
	private const string SoftCurrencyKey = "soft";
	public const string LastBetKey = "lastbet";
	public const string ResurrectCountKey = "rc";
	public const string DoubleJumpKey = "dj";
	public const string ExtraJumpKey = "cf";
	public const string MagnetLevelKey = "ml";
	public const string WallGripKey = "wg";
	public const string WallBounceKey = "wb";
	public const string SweepLevelKey = "dl";
	public const string FastRecoveryKey = "fr";
	public const string ClimbSpeedKey = "cs";
	public const string LuckKey = "lk";
	public const string EMPKey = "ek";
	public const string DiveLevelKey = "dk";
	public const string MusicVolumeKey = "music";
	public const string SoundFXVolumeKey = "soundfx";
	public const string NextPlayForMoneyWithOutChargeKey = "np4mwoc";
	public const string MaxScoreKey = "mscore";
	public const string CurrentDifficultyLevelKey = "cdlevel";
	public const string FirstUserFlowKey = "fuf";
	public const string FirstUserPlayForMoneyKey = "fupfm";
	public const string LastTapPointsKey = "ltp";
	public const string TorvaDorLocalizationKey = "bloc";
	public const string DateFromFirstPlayKey = "dffp";
	public const string StartupInfoKey = "si";
	public const string LastStartupInfoCheckDateKey = "lsicdk";

#endregion

	/// <summary>
	/// Each difficulty level's best score is stored under MaxScoreKey plus the index, so index 2 is
	/// saved as "mscore2".
	/// </summary>
	public const int CountMaxScores = 4;
	
	private static PlayerAccount instance;
	private float musicVolume;
	private float soundFXVolume;
	
	private int softCurrency;
	/// <summary>
	/// Load replaces this array with a new one, so any reference taken before Load no longer sees
	/// the loaded scores.
	/// </summary>
	public float[] MaxScoresByDifficultyLevel = new float[CountMaxScores];
	public bool GodModeOn = false;
	public StartupInfo StartupInfo = new StartupInfo();
	/// <summary>
	/// Save writes the check date only after the setter has run, so the default DateTime is never
	/// persisted.
	/// </summary>
	private bool lastStartupInfoCheckDateSet = false;
	private DateTime lastStartupInfoCheckDate;
	
	public PlayerAccount ()
	{
	}
	
	public static PlayerAccount Instance{
		get{
			if (instance == null) {
				instance = new PlayerAccount ();
			} 
			// Load runs whenever Loaded is false, so the first read of Instance does all
			// PlayerPrefs and Shop access.
			if (!instance.Loaded) {
				instance.Load ();
			}
			return instance;
		}
	}
	
	public bool Loaded {
		get;
		protected set;
	}
	
	/// <value>
	/// The current    character skin.
	/// </value>
	public string CurrentCharacterSkin {
		get;
		set;
	}
	
	public int DoubleJumpLevel {
		get;
		set;
	}

	public int ChickenFlapsLevel {
		get;
		set;
	}
	public int MagnetLevel {
		get;
		set;
	}
	public int WallGripLevel {
		get;
		set;
	}
	public int WallBounceLevel {
		get;
		set;
	}
	public int DragLevel {
		get;
		set;
	}
	public int FastRecoveryLevel {
		get;
		set;
	}
	public int ClimbSpeedLevel {
		get;
		set;
	}
	public int LuckLevel {
		get;
		set;
	}
	public int EMPLevel {
		get;
		set;
	}
	public int DiveLevel {
		get;
		set;
	}
	public int ResurrectCount {
		get;
		set;
	}
	public float MusicVolume {
		get{
			return musicVolume;
		}
		set{
			// The value is clamped to the range 0 to 1, so 1.5 is stored as 1 and -0.2 as 0.
			musicVolume = Mathf.Min (1, Mathf.Max (0, value));
		}
	}
	public float SoundFXVolume {
		get{
			return soundFXVolume;
		}
		set{
			soundFXVolume = Mathf.Min (1, Mathf.Max (0, value));
		}
	}
	
	public float LastBet {
		get;
		set;
	}
	
	public bool HasResurrects() {
		return ResurrectCount > 0;
	} 
	
	public bool NextPlayForMoneyWithOutCharge {
		get;
		set;
	}
	
	public int CurrentDifficultyLevel {
		get;
		set;
	}
	public bool FirstUserFlow {
		get;
		set;
	}
	public bool FirstUserPlayForMoney {
		get;
		set;
	}
	
	/// <summary>
	/// Is B-Spot services are available?
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is B-spot available; otherwise, <c>false</c>.
	/// </value>
	public bool IsTorvaDorAvailable  {
		get{
			return false;
		}
	}
	
	public DateTime LastStartupInfoCheckDate {
		get{
			return lastStartupInfoCheckDate;
		}
		set {	
			lastStartupInfoCheckDate = value;
			lastStartupInfoCheckDateSet = true;
		}
	}

	public bool TorvaDorLocalization {
		get;
		set;
	}

	public DateTime DateFromFirstPlay {
		get;
		set;
	}

	/// <summary>
	/// This is measured against local DateTime.Now, so it grows between calls without any saving.
	/// </summary>
	public TimeSpan TimeSpanFromFirstPlay {
		get
		{
			return DateTime.Now - DateFromFirstPlay;
		}
	}

	#region methods	
	/// <summary>
	/// The stored best is replaced only by a strictly higher score. With 120 stored, 150 returns
	/// true, and a second 150 returns false. A level index at or above the array length changes
	/// nothing and returns false.
	/// </summary>
	public bool SetNewScoreInCurrentDifficultyLevel(float score) {
		if (CurrentDifficultyLevel < MaxScoresByDifficultyLevel.Length) {
			if (MaxScoresByDifficultyLevel[CurrentDifficultyLevel] < score) {
				MaxScoresByDifficultyLevel[CurrentDifficultyLevel] = score;
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// No range check is made here, so CurrentDifficultyLevel must be between 0 and CountMaxScores
	/// - 1.
	/// </summary>
	public float GetScoreInCurrentDifficultyLevel() {
		return MaxScoresByDifficultyLevel[CurrentDifficultyLevel];
	}
	
	/// <summary>
	/// Maps an upgrade key to its level property. It returns false, changing nothing, for any key
	/// outside the switch, such as LastBetKey or the volume keys.
	/// </summary>
	public bool SetValueByKey(string key, int value)
	{
		bool notFound = false;
		switch (key) {
		case DoubleJumpKey:
			DoubleJumpLevel = value;
			break;
		case ExtraJumpKey:
			ChickenFlapsLevel = value;
			break;
		case MagnetLevelKey:
			MagnetLevel = value;
			break;
		case WallGripKey:
			WallGripLevel = value;
			break;
		case WallBounceKey:
			WallBounceLevel = value;
			break;
		case SweepLevelKey:
			DragLevel = value;
			break;
		case FastRecoveryKey:
			FastRecoveryLevel = value;
			break;
		case ClimbSpeedKey:
			ClimbSpeedLevel = value;
			break;
		case LuckKey:
			LuckLevel = value;
			break;
		case EMPKey:
			EMPLevel = value;
			break;
		case DiveLevelKey:
			DiveLevel = value;
			break;
		case ResurrectCountKey:
			ResurrectCount = value;
			break;
		default:
			notFound = true;
			break;
		}
		return !notFound;
	}
	
	public int SoftCurrency {
		get{
			return softCurrency;
		}
		set
		{
			// Negative amounts are floored to zero, so setting -30 stores 0.
			softCurrency = Mathf.Max(0, value);
		}
	}
	
	private static Dictionary<String, int> jw;
	public void Load() {
		string startupInfoString = PlayerPrefs.GetString (StartupInfoKey, string.Empty);
		if (!string.IsNullOrEmpty (startupInfoString)) {
			// The startup info is stored Base64-encoded and is decoded before StartupInfo parses
			// it.
			string decodedString = StringUtil.DecodeFrom64(startupInfoString);
			StartupInfo = new StartupInfo(decodedString);
		}
		else {
			StartupInfo = new StartupInfo();
		}

		string lastStartupInfoCheckDateString = PlayerPrefs.GetString (LastStartupInfoCheckDateKey, string.Empty);
		if (!string.IsNullOrEmpty (lastStartupInfoCheckDateString)) {
			// The text was written by Save with DateTime.ToString, and DateTime.Parse throws if it
			// cannot read it back.
			LastStartupInfoCheckDate = DateTime.Parse(lastStartupInfoCheckDateString);
		}
		
		// Booleans are stored as int 1 or 0. A default of 1 makes this flag, FirstUserFlow and
		// TorvaDorLocalization true on a fresh install.
		FirstUserPlayForMoney = PlayerPrefs.GetInt(PlayerAccount.FirstUserPlayForMoneyKey, 1) == 1;
		DoubleJumpLevel = PlayerPrefs.GetInt (DoubleJumpKey, 0);
		ChickenFlapsLevel = PlayerPrefs.GetInt (ExtraJumpKey, 0);
		MagnetLevel = PlayerPrefs.GetInt (MagnetLevelKey, 0);
		WallGripLevel = PlayerPrefs.GetInt (WallGripKey, 1);
		WallBounceLevel = PlayerPrefs.GetInt (WallBounceKey, 5);
		DragLevel = PlayerPrefs.GetInt (SweepLevelKey, 1);
		ClimbSpeedLevel = PlayerPrefs.GetInt (ClimbSpeedKey, 1);
		FastRecoveryLevel = PlayerPrefs.GetInt (FastRecoveryKey, 0);
		LuckLevel = PlayerPrefs.GetInt (LuckKey, 0);
		EMPLevel = PlayerPrefs.GetInt (EMPKey, 1);
		DiveLevel = PlayerPrefs.GetInt (DiveLevelKey, 0);
		ResurrectCount = PlayerPrefs.GetInt (ResurrectCountKey, 0);
		SoftCurrency = PlayerPrefs.GetInt (SoftCurrencyKey, 0);
		MusicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1);
		SoundFXVolume = PlayerPrefs.GetFloat(SoundFXVolumeKey, 1);
		LastBet = PlayerPrefs.GetFloat(LastBetKey, 0);
		
		MaxScoresByDifficultyLevel = new float [CountMaxScores];	
		for (int i = 0 ; i < CountMaxScores; i++ ) {
			MaxScoresByDifficultyLevel[i] = PlayerPrefs.GetFloat(MaxScoreKey + i, 0);
		}
		CurrentDifficultyLevel = PlayerPrefs.GetInt(CurrentDifficultyLevelKey, 0);
		CurrentCharacterSkin = PlayerPrefs.GetString(CharacterSkinKey, "Jack");
		NextPlayForMoneyWithOutCharge = PlayerPrefs.GetInt(NextPlayForMoneyWithOutChargeKey,0) == 1;
		FirstUserFlow = PlayerPrefs.GetInt(PlayerAccount.FirstUserFlowKey, 1) == 1;

		// During the first-user flow the first-play date is reset to now on every Load. It becomes
		// fixed only after FirstUserFlow is saved as false.
		if (FirstUserFlow) {
			DateFromFirstPlay = DateTime.Now;
		}
		else {
			DateFromFirstPlay = DateTime.Parse(PlayerPrefs.GetString(DateFromFirstPlayKey, DateTime.Now.ToString()));
		}

		TorvaDorLocalization = PlayerPrefs.GetInt(TorvaDorLocalizationKey, 1) == 1;

		// Loaded is set before Validate, so any read of Instance during validation returns this
		// object instead of starting Load again.
		Loaded = true;
		Validate ();
	}

	private void Validate ()
	{
		SoftCurrency = Mathf.Max(0, SoftCurrency);
		// The skin survives only if the Shop reports its CHARACTER item as bought. Otherwise it
		// reverts to the default "Jack", which Load also uses when no skin is stored.
		if (!MonoBehaviorSingleton<Shop>.Instance.HasBoughtItem(
			MonoBehaviorSingleton<Shop>.Instance.GetItem(ShopItemType.CHARACTER, CurrentCharacterSkin)))
		{
			CurrentCharacterSkin = "Jack";
		}
	}

	/// <summary>
	/// Validate runs first so a skin that was never bought is never written to storage.
	/// </summary>
	public void Save() {
		Validate ();

		PlayerPrefs.SetString (StartupInfoKey, StartupInfo.ToStringBase64());
		if (lastStartupInfoCheckDateSet) {
			PlayerPrefs.SetString (LastStartupInfoCheckDateKey, LastStartupInfoCheckDate.ToString());
		}

		PlayerPrefs.SetInt (DoubleJumpKey, DoubleJumpLevel);
		PlayerPrefs.SetInt (ExtraJumpKey, ChickenFlapsLevel);
		PlayerPrefs.SetInt (MagnetLevelKey, MagnetLevel);
		PlayerPrefs.SetInt (WallGripKey, WallGripLevel);
		PlayerPrefs.SetInt (WallBounceKey, WallBounceLevel);
		PlayerPrefs.SetInt (SweepLevelKey, DragLevel);
		PlayerPrefs.SetInt (ClimbSpeedKey, ClimbSpeedLevel);
		PlayerPrefs.SetInt (FastRecoveryKey, FastRecoveryLevel);
		PlayerPrefs.SetInt (LuckKey, LuckLevel);
		PlayerPrefs.SetInt (EMPKey, EMPLevel);
		PlayerPrefs.SetInt (DiveLevelKey, DiveLevel);
		PlayerPrefs.SetInt (ResurrectCountKey, ResurrectCount);		
		PlayerPrefs.SetInt (SoftCurrencyKey, SoftCurrency);
		PlayerPrefs.SetFloat (LastBetKey, LastBet);
		PlayerPrefs.SetFloat (MusicVolumeKey, MusicVolume);
		PlayerPrefs.SetFloat (SoundFXVolumeKey, SoundFXVolume);
		PlayerPrefs.SetString (CharacterSkinKey, CurrentCharacterSkin);
		for (int i = 0 ; i < CountMaxScores; i++) {
			PlayerPrefs.SetFloat(MaxScoreKey + i, MaxScoresByDifficultyLevel[i]);
		}
		PlayerPrefs.SetInt(CurrentDifficultyLevelKey, CurrentDifficultyLevel);
		PlayerPrefs.SetInt(NextPlayForMoneyWithOutChargeKey, NextPlayForMoneyWithOutCharge ? 1 : 0); 

		PlayerPrefs.SetInt(FirstUserFlowKey, FirstUserFlow ? 1 : 0);
		PlayerPrefs.SetInt(TorvaDorLocalizationKey, TorvaDorLocalization ? 1 : 0);

		// The first-play date is always written, so a later Load outside the first-user flow
		// parses this value rather than the "now" fallback.
		PlayerPrefs.SetString(DateFromFirstPlayKey, DateFromFirstPlay.ToString());

		// The Shop's purchases are written in the same pass, and PlayerPrefs.Save then flushes all
		// pending values to disk.
		MonoBehaviorSingleton<Shop>.Instance.SaveToPlayerPrefs();
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// This writes and flushes only this one flag, independently of Save.
	/// </summary>
	public void ClearFirstUserPlayFormMoneyFlag() {
		FirstUserPlayForMoney = false;
		PlayerPrefs.SetInt(FirstUserPlayForMoneyKey,0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// The value is not flushed here; it reaches disk on the next PlayerPrefs.Save call.
	/// </summary>
	public void SetLastTapjoyMoney(int money) {
		PlayerPrefs.SetInt(LastTapPointsKey, money);
	}
	
	public int GetLastTapjoyMoney() {
		return PlayerPrefs.GetInt(LastTapPointsKey, 0);
	}
	
	/// <summary>
	/// DeleteAll removes every PlayerPrefs key of the app, not only those listed here. The
	/// in-memory values stay as they are until Load runs again.
	/// </summary>
	public void Clean() {
		PlayerPrefs.DeleteAll ();
	}
	#endregion
}
