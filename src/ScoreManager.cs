/*
 * Tracks one run's distance-based score, session coins and revives, and decides when a run unlocks
 * the next difficulty level. Game events drive the life cycle: a start or a non-revive reset calls
 * Reset, a revive reset uses up a revive, and the end event saves the score and reports it to a
 * leaderboard. Each frame Update turns DistanceManager's distance into a score for the current
 * level, then checks the high score and achievements against it. Unlock state comes from comparing
 * the stored best score of each level with the three unlock thresholds.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviorSingleton<ScoreManager> {

    #region instance variables
    /// <summary>
    /// Score needed on levels 0, 1 and 2 to unlock levels 1, 2 and 3; the last level has no
    /// threshold.
    /// </summary>
    private const float UNLOCK_LVL_NORMAL = 4000f;
    private const float UNLOCK_LVL_HARD = 5000f;
    private const float UNLOCK_LVL_NIGHTMARE = 6500f;

    /// <summary>
    /// Distance already covered when each level begins; it is subtracted so each level's score
    /// starts near zero.
    /// </summary>
    private const float START_METERS_LEVEL_1 = 0f;
    private const float START_METERS_LEVEL_2 = 3000f;
    private const float START_METERS_LEVEL_3 = 7500f;
    private const float START_METERS_LEVEL_4 = 13500f;

    /// <summary>
    /// Seconds between timed coin awards on each level when giveCoinsByTime is set, so coins come
    /// faster on harder levels.
    /// </summary>
    private const float PAYOUT_LVL_WALKINTHEPARK = 10f;
    private const float PAYOUT_LVL_NORMAL = 5f;
    private const float PAYOUT_LVL_HARD = 3.5f;
    private const float PAYOUT_LVL_NIGHTMARE = 2f;

    public bool giveCoinsByTime = false;

    private float score = 0;

	private int softCash = 0;

    private int revivesCount = 0;

    /// <summary>
    /// True until the run's single free revive is used.
    /// </summary>
    private bool reviveFree = true;

    /// <summary>
    /// Latched once the unlock event has fired, or from the start when this level has nothing left
    /// to unlock, so the event fires at most once per run.
    /// </summary>
    private bool isNextLevelUnLocked = false;

    /// <summary>
    /// The current score before we unlock the next level
    /// </summary>
    private float currentNextScoreLevel;

	/// <summary>
	/// The required scores to unlock the next level
	/// </summary>
	private float[] scoreLevelsForUnlockNextLevel = new float[]{ UNLOCK_LVL_NORMAL, UNLOCK_LVL_HARD, UNLOCK_LVL_NIGHTMARE};

	/// <summary>
	/// The initial scores to start to count for each level
	/// </summary>
	private float[] scoreLevelsToStartLevel = new float[]{
		START_METERS_LEVEL_1,
		START_METERS_LEVEL_2,
		START_METERS_LEVEL_3,
		START_METERS_LEVEL_4
	};

    /// <summary>
    /// Payout corresponds to Level 1,2,3 and 4
    /// </summary>
    private float[] lvlPayout = new float[] { PAYOUT_LVL_WALKINTHEPARK, PAYOUT_LVL_NORMAL, PAYOUT_LVL_HARD, PAYOUT_LVL_NIGHTMARE };
    /// <summary>
    /// Seconds gathered toward the next timed coin.
    /// </summary>
    private float accumTime = 0;
    private bool highScoreBeaten = false;

    #endregion instance variables

    #region getter/setters
    /// <summary>
    /// Gets the Score.
    /// </summary>
    /// <value>The Score.</value>
    public int Score
    {
        get
        {
            return (int)score;
        }
    }

    public int SoftCashWonSession
    {
        get
        {
            return softCash;
        }
        set
        {            
            // Only a change in value asks GameManager to refresh the display.
            if (value != softCash )
            {
                GameManager.Instance.ForceRefresh();                
            }

            softCash = value;
        }        
    }
    
    #endregion getter/setter

    #region instance methods
    
    /// <summary>
    /// Initialize this instance.
    /// This is executed just once when the instance of this class is created.
    /// Respect the usage of this method. Use OnGameStart/OnGameReset instead.
    /// </summary>
    protected override void Initialize()
    {
		GameEventDispatcher.AddListener("SoftCurrencyPickup", OnSoftCurrencyPickup);
        GameEventDispatcher.AddListener("SoftCurrencyPackPickup", OnSoftCurrencyPackPickup);
        GameEventDispatcher.AddListener("OnActionGameStart", OnGameStart);
        GameEventDispatcher.AddListener("OnActionGameReset", OnGameReset);
        GameEventDispatcher.AddListener("OnActionGameEnd", OnGameEnd);
    }

	/// <summary>
	/// Resets the internal variables
	/// </summary>
	public void Reset()
	{	
		score = 0;

        softCash = 0;

        highScoreBeaten = false;

        reviveFree = true;
        revivesCount = 0;

        // Level 3 counts as unlocked, so the three-entry threshold table is never read at index 3.
        isNextLevelUnLocked = PlayerAccount.Instance.CurrentDifficultyLevel < GetMaxLevelAvailable() ||
                              PlayerAccount.Instance.CurrentDifficultyLevel == 3;

        if (!isNextLevelUnLocked)
        {
            currentNextScoreLevel = scoreLevelsForUnlockNextLevel[PlayerAccount.Instance.CurrentDifficultyLevel];
        }

        TorvaDorTokenManager.Instance.ResetMoneyEarned();
    }

    public bool CanReviveForFree()
    {
        // The score limit for a free revive depends on the play-for-money substate, and both cases
        // need the free revive still unused.
        if (GameManager.Instance.CurrentGameSubState == GameSubState.PLAY_FOR_MONEY)
        {
            return (reviveFree && score <= GameManager.Instance.FreeRevivePlay4MoneyUntilScore);
        }
        return (reviveFree && score <= GameManager.Instance.FreeReviveUntilScore);
    }

    /// <summary>
    /// A paid revive raises revivesCount, which selects the next entry in the cost table.
    /// </summary>
    public void Revive()
    {
        if (CanReviveForFree())
        {
            reviveFree = false;
        }
        else
        {            
            revivesCount++;
        }
    }

    public int GetReviveCostByGameCoins()
    {
        // Clamps past the last entry and stores the clamped value back. With three costs, a fifth
        // paid revive still pays the third: revivesCount 4 becomes 2.
        if (revivesCount >= GameManager.Instance.ReviveCostGameCoins.Length)
        {
            revivesCount = GameManager.Instance.ReviveCostGameCoins.Length - 1;
        }

        return GameManager.Instance.ReviveCostGameCoins[revivesCount];
    }

	protected void SetScore(float value)
	{
        // Example: on level index 1, a distance of 3500 gives a score of 500.
        value -= GetStartScoreByCurrentLevel();

        // Refreshes only when the whole-number part changes, not on every fractional step.
        if ((int)value != (int)score)
        {
            GameManager.Instance.ForceRefresh();
        }
        
        score = value;

        // On level index 0 the event fires in the first frame the score exceeds 4000, and
        // isNextLevelUnLocked then blocks repeats.
        if (!isNextLevelUnLocked)
        {
            if (score > currentNextScoreLevel)
            {
                GameEventDispatcher.Dispatch(this, new OnGameActionUnlockNextLevel());

                isNextLevelUnLocked = true;
            }
        }
    }

	void Update()
	{
        if (!CharHelper.IsPlayerAvailable())
        {
            return;
        }

        // Score is set first because the high score and achievement checks below read it.
        SetScore(DistanceManager.Instance.Distance);

        checkHighscoreBeaten();

        checkAchievements();

        if (giveCoinsByTime)
        {
            giveCoinsByTimeUpdate();
        }        
    }

    private void checkHighscoreBeaten()
    {
        float highNativeScore = PlayerAccount.Instance.GetScoreInCurrentDifficultyLevel();

        if (!highScoreBeaten && 
            score > highNativeScore &&
            GameManager.Instance.actionGameUI.gameObject.activeSelf)
        {
            // The flag is latched even when the score is 100 or less. A record beaten at such a
            // small score gets no sound, event or notification, and none follow later in the run.
            highScoreBeaten = true;

            if (score > 100)
            {
                SoundManager.PlaySound(SndId.SND_LEVEL_UP);

                GameEventDispatcher.Dispatch(this, new OnGameActionNewHighScore());

                NotificationManager.Instance.ShowNotification("NEW HIGHSCORE!");
            }            
        }
    }


    private void checkAchievements()
    {
        AchievementsManager.Instance.UpdateScore(score, PlayerAccount.Instance.CurrentDifficultyLevel);
    }
    
    #endregion instance methods

    #region events

    private void OnSoftCurrencyPickup(object sender, GameEvent e)
    {
        PlayerAccount.Instance.SoftCurrency++;

        // Goes through the property so its change check and refresh also run.
        SoftCashWonSession++;

        GameManager.Instance.ForceRefresh();       
    }

    private void OnSoftCurrencyPackPickup(object sender, GameEvent e)
    {
        // Adds the pack's amount to both the saved balance and this run's tally.
        SoftCurrencyPackPickup evt = e as SoftCurrencyPackPickup;

        PlayerAccount.Instance.SoftCurrency += evt.SoftCurrency;

        SoftCashWonSession += evt.SoftCurrency;
        
        GameManager.Instance.ForceRefresh();        
    }

    /// <summary>
    /// Called every time the game starts.
    /// Use this method to restore the class for a new start
    /// </summary>
    /// <param name="sender">Object that dispatched the event</param>
    /// <param name="e">Game Event object. See OnActionGameStart.</param>
    protected void OnGameStart(object sender, GameEvent e)
    {
        Reset();
        
        GameManager.Instance.ForceRefresh();
    }

    /// <summary>
    /// Called every time the game resets.
    /// This is dispatched by revive state and game lost state
    /// </summary>
    /// <param name="sender">Object that dispatched the event</param>
    /// <param name="e">Game Event object. See OnActionGameReset</param>
    protected void OnGameReset(object sender, GameEvent e)
    {
        // A revive keeps the run's score and coins; any other reset clears them.
        if ((e as OnActionGameReset).isRevive)
        {
            Revive();
        }
        else
        {
            Reset();
        }

        GameManager.Instance.ForceRefresh();
    }

    private void OnGameEnd(object sender, GameEvent e)
    {
        // Saving comes before the editor check, so editor runs still store the score but never
        // report it.
        SaveScore();

        if (Application.isEditor)
        {
            return;
        }

        if (Social.localUser != null && Social.localUser.authenticated)
        {
            // Levels outside 0 to 3 leave the id empty.
            string leaderBoardId = string.Empty;

            switch (PlayerAccount.Instance.CurrentDifficultyLevel)
            {
                case 0:
                    {
                        leaderBoardId = "LEADERBOARD_ID_LEVEL_1";
                    } break;


                case 1:
                    {
                        leaderBoardId = "LEADERBOARD_ID_LEVEL_2";
                    } break;

                case 2:
                    {
                        leaderBoardId = "LEADERBOARD_ID_LEVEL_3";
                    } break;

                case 3:
                    {
                        leaderBoardId = "LEADERBOARD_ID_LEVEL_4";
                    } break;
            }

            // Reports the whole-number Score; the outcome only goes to the log in OnReportScore.
            Social.ReportScore(Score, leaderBoardId, OnReportScore);
        }	

    }

    private void OnReportScore(bool res)
    {        
        Debug.Log("OnReportScore: " + res);

    }

    /// <summary>
    /// Hands the run's score to PlayerAccount for the current level and writes the account out.
    /// </summary>
    private void SaveScore()
    {
        PlayerAccount.Instance.SetNewScoreInCurrentDifficultyLevel(Score);
        PlayerAccount.Instance.Save();
    }

	/// <summary>
	/// Returns 0 to 3. The loop does not stop early, so the highest passed level wins. Example:
	/// best scores 4500, 100 and 7000 give 3, because index 2 beats 6500.
	/// </summary>
	public int GetMaxLevelAvailable()
	{
		int levelUnlocked = 0;
		for(int i = 0; i < scoreLevelsForUnlockNextLevel.Length; i++)
		{
            if (PlayerAccount.Instance.MaxScoresByDifficultyLevel[i] > scoreLevelsForUnlockNextLevel[i])
			{
				levelUnlocked = i + 1;
			}
		}

		return levelUnlocked;
	}

	public float GetStartScoreByCurrentLevel()
	{
		return scoreLevelsToStartLevel[PlayerAccount.Instance.CurrentDifficultyLevel];
	}

    /// <summary>
    /// Returns the larger of the stored best for this level and the live score.
    /// </summary>
    public float GetMaxScoreForCurrentLevel()
    {
        float nativeScore = PlayerAccount.Instance.GetScoreInCurrentDifficultyLevel();

        if (nativeScore < score)
        {
            nativeScore = score;
        }

        return nativeScore;
    }

    /// <summary>
    /// Sets each stored best one above its threshold, so GetMaxLevelAvailable then returns 3; the
    /// account is not saved here.
    /// </summary>
    public void UnlockLevels()
    {
        for (int i = 0; i < scoreLevelsForUnlockNextLevel.Length; i++)
        {
            PlayerAccount.Instance.MaxScoresByDifficultyLevel[i] = scoreLevelsForUnlockNextLevel[i] + 1;
        }
    }

    /// <summary>
    /// Gives the threshold of the highest unlocked level, or 0 once all three are passed. Example:
    /// with GetMaxLevelAvailable at 1 it returns 5000.
    /// </summary>
    public float GetScoreLevelForUnlockNextLevel()
    {
        float scoreLevel = 0;

        if (AreMoreLevelsToUnlock())
        {

            scoreLevel = scoreLevelsForUnlockNextLevel[GetMaxLevelAvailable()];
        }

        return scoreLevel;
    }

    /// <summary>
    /// True while fewer than all three thresholds are passed, which keeps the index in
    /// GetScoreLevelForUnlockNextLevel in range.
    /// </summary>
    public bool AreMoreLevelsToUnlock()
    {
        int levelUnlocked = GetMaxLevelAvailable();

        return levelUnlocked <= scoreLevelsForUnlockNextLevel.Length-1;
    }

    private void giveCoinsByTimeUpdate()
    {
        // Time counts only while the action game runs and the player is alive.
        if (GameManager.Instance.CurrentGameState != GameState.ACTION_GAME)
        {
            return;
        }

        if (GameManager.Instance.IsPlayerDead)
        {
            return;
        }

        accumTime += Time.deltaTime;

        // Example: on level index 2 a coin comes once more than 3.5 seconds have gathered. The
        // timer then restarts from 0, dropping any overshoot.
        if (accumTime > lvlPayout[PlayerAccount.Instance.CurrentDifficultyLevel])
        {
            SoundManager.PlaySound(SndId.SND_PICKUP_COIN);
            // Dispatches SoftCurrencyPickup instead of crediting directly, leaving the credit to
            // that event's listeners.
            GameEventDispatcher.Dispatch(this, SoftCurrencyPickup.Instance);
            if (HUDMoneyText.Instance != null)
            {
                HUDMoneyText.Instance.IncreseValueEffect();
            }
            accumTime = 0;
        }
    }

    #endregion events
}
