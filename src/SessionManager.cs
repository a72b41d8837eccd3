/*
 * Keeps persistent counts of sessions and plays, overall and per difficulty, in PlayerPrefs, and
 * reports play milestones as analytics events. Awake loads every counter into fields and a
 * dictionary, and the property setters and IncrementPlaysCountByLevel write each change straight
 * back. UpdateEndSessionEvents is the end-of-run path. It raises the total and the per-difficulty
 * count, logs a play event, then logs milestone events for both counts, and finally logs where the
 * run ended, using TrainRandomManager2's current chunk.
 */
using UnityEngine;
using System.Collections.Generic;

public class SessionManager : MonoBehaviorSingleton<SessionManager> {
	/// <summary>
	/// Changing any of these key strings makes the stored count read back as 0 on the next Awake.
	/// </summary>
	private const string SessionsCountKey = "sck";
	private const string PlaysCountKey = "plk";
    private const string PlaysCountEasy = "plkeasy";
    private const string PlaysCountNormal = "plknormal";
    private const string PlaysCountHard = "plkhard";
    private const string PlaysCountNightmare = "plknightmare";
	
	private int playsCount = 0;
	private int sessionsCount = 0;

    /// <summary>
    /// Only the four keys added in Awake exist: "Easy", "Normal", "Hard" and "Nightmare". Lookups
    /// use the default case-sensitive comparer, so "easy" is rejected.
    /// </summary>
    private Dictionary<string, int> playsCountByLevel = new Dictionary<string, int>();

	/// <summary>
	/// The setter saves at once, so PlaysCount++ both increments the count and persists it.
	/// </summary>
	public int PlaysCount 
    { 
        get { return playsCount; } 
        set 
        {
            playsCount = value;
		    PlayerPrefs.SetInt(SessionManager.PlaysCountKey, this.playsCount);        
        }
    }
    
    public int SessionsCount 
    { 
        get { return this.sessionsCount; } 
        set 
        {
            this.sessionsCount = value;
            PlayerPrefs.SetInt(SessionManager.SessionsCountKey, this.sessionsCount);        
        }
    }

    /// <summary>
    /// Missing prefs default to 0, so a first launch starts every counter at zero.
    /// </summary>
    void Awake()
    {
        this.playsCount = PlayerPrefs.GetInt(SessionManager.PlaysCountKey, 0);
        this.sessionsCount = PlayerPrefs.GetInt(SessionManager.SessionsCountKey, 0);

        this.playsCountByLevel["Easy"]      = PlayerPrefs.GetInt(PlaysCountEasy, 0);
        this.playsCountByLevel["Normal"]    = PlayerPrefs.GetInt(PlaysCountNormal, 0);
        this.playsCountByLevel["Hard"]      = PlayerPrefs.GetInt(PlaysCountHard, 0);
        this.playsCountByLevel["Nightmare"] = PlayerPrefs.GetInt(PlaysCountNightmare, 0);
    }

    public void IncrementPlaysCountByLevel(string level)
    {
        if (this.playsCountByLevel.ContainsKey(level))
        {
            this.playsCountByLevel[level]++;

            // ContainsKey has already limited level to the four names, so the switch always
            // replaces this empty key.
            string playsCountKey = string.Empty;
            switch (level)
            {
                case "Easy":
                    playsCountKey = PlaysCountEasy;
                    break;
                case "Normal":
                    playsCountKey = PlaysCountNormal;
                    break;
                case "Hard":
                    playsCountKey = PlaysCountHard;
                    break;
                case "Nightmare":
                    playsCountKey = PlaysCountNightmare;
                    break;
            }

            PlayerPrefs.SetInt(playsCountKey, this.playsCountByLevel[level]);
        }
        else
        {
            Debug.LogWarning("playsCountByLevel doesn't contain " + level + " key.");
        }
    }

    /// <summary>
    /// An unknown level logs a warning and returns 0, which looks the same as a real zero count.
    /// </summary>
    public int GetPlaysCountByLevel(string level)
    {
        if (this.playsCountByLevel.ContainsKey(level))
        {
            return this.playsCountByLevel[level];
        }
        else
        {
            Debug.LogWarning("playsCountByLevel doesn't contain " + level + " key.");
            return 0;
        }
    }

    public void UpdateEndSessionEvents(string gameType, string difficulty, string chunk)
    {
        // stats variables
        this.PlaysCount++;
        this.IncrementPlaysCountByLevel(difficulty);
        // The difficulty must be one of the four keys. For any other value
        // IncrementPlaysCountByLevel only warns, and this indexer then throws
        // KeyNotFoundException.
        int playsCount = this.playsCountByLevel[difficulty];

        // Report event: session ended with game type and difficulty levels.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Type"] = gameType;
        parameters["Difficulty"] = difficulty;
        parameters["Chunk"] = chunk;
        StatsManager.LogCustomEvent("STA_PLAY", parameters);

        // check number of games played forumla and log event if counters match milestones
        parameters = new Dictionary<string, object>();
        parameters["Type"] = gameType;
        parameters["Difficulty"] = difficulty;
        // The count is checked after the increment, so the very first play logs STA_PLAY_COUNT_1
        // and the 25th logs STA_PLAY_COUNT_2. Only exact equality fires, so each milestone logs
        // once as the count rises.
        if (this.PlaysCount == 1)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_1", parameters);
        }
        else if (this.PlaysCount == 25)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_2", parameters);
        }
        else if (this.PlaysCount == 50)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_3", parameters);
        }
        else if (this.PlaysCount == 100)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_4", parameters);
        }
        else if (this.PlaysCount == 250)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_5", parameters);
        }
        else if (this.PlaysCount == 500)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_6", parameters);
        }
        else if (this.PlaysCount == 1000)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_7", parameters);
        }
        else if (this.PlaysCount == 2500)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_8", parameters);
        }
        else if (this.PlaysCount == 5000)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_9", parameters);
        }
        else if (this.PlaysCount == 10000)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_10", parameters);
        }

        // send global plays count with the event
        parameters["GlobalPlaysCount"] = this.PlaysCount;

        // check number of games played forumla and log event if counters match milestones
        if (playsCount == 1)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_1_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 25)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_2_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 50)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_3_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 100)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_4_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 250)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_5_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 500)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_6_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 1000)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_7_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 2500)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_8_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 5000)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_9_" + difficulty.ToUpper(), parameters);
        }
        else if (playsCount == 10000)
        {
            StatsManager.LogCustomEvent("STA_PLAY_COUNT_10_" + difficulty.ToUpper(), parameters);
        }

        // Report event: track where did Jack died
        parameters = new Dictionary<string, object>();
        parameters["Type"] = gameType;
        // The STA_PLAY event sends the chunk argument, but this event reads originalChunkName from
        // TrainRandomManager2's current chunk.
        parameters["Chunk"] = TrainRandomManager2.Instance.CurrentChunk.originalChunkName;
        StatsManager.LogCustomEvent("STA_DEATH_ON_CHUNK", parameters);
    }
}
