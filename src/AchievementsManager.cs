/*
 * Keeps a local set of unlocked achievement IDs in PlayerPrefs and mirrors it to Google Play Games
 * through Unity's Social API. Initialize activates the platform, fills the titles and IDs, then
 * loads saved IDs, and UpdateScore turns a run's score and difficulty into an Unlock call. Unlock
 * reports to the service when online and signed in, and separately marks, announces and saves the
 * ID locally. Sync merges the service's completed achievements in, then reports local-only unlocks
 * back one at a time, each report started from the previous one's callback.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementsManager : MonoBehaviorSingleton<AchievementsManager> {
    public const string AchievementKey = "achv";

    /// <summary>
    /// Display titles for the unlock notification; an ID without an entry gets a generic message.
    /// </summary>
    private Dictionary<string, string> achievementsTitles = new Dictionary<string, string>();
    private Dictionary<string, bool> achievements = new Dictionary<string, bool>();
    /// <summary>
    /// Local unlocks not yet completed on the service, filled by OnLoad and drained by OnReport.
    /// </summary>
    private Queue<string> reportAchievement = new Queue<string>();
    private string[] achievementsId = new string[5];

    protected override void Initialize() {
        base.Initialize();

        PlayGamesPlatform.Activate();

        achievementsTitles["ACHIEVEMENT_ID_0"] = "Jack of all trades";
        achievementsTitles["ACHIEVEMENT_ID_1"] = "Jack Fever";
        achievementsTitles["ACHIEVEMENT_ID_2"] = "Hard Die Jack";
        achievementsTitles["ACHIEVEMENT_ID_3"] = "Ninja Jack";
        achievementsTitles["ACHIEVEMENT_ID_4"] = "Master Jack";

		achievementsId[0] = "ACHIEVEMENT_ID_0";
		achievementsId[1] = "ACHIEVEMENT_ID_1";
		achievementsId[2] = "ACHIEVEMENT_ID_2";
		achievementsId[3] = "ACHIEVEMENT_ID_3";
		achievementsId[4] = "ACHIEVEMENT_ID_4";

        Load();
    }

    /// <summary>
    /// Each difficulty has its own threshold; on difficulty 3 a score of 7000 unlocks only the
    /// fifth ID, 2000 unlocks the fourth, and 1500 or less unlocks nothing.
    /// </summary>
    public void UpdateScore(float score, int diffLevel) {
        switch (diffLevel) {
            case 0:
                if (score > 5000) {
                    Unlock(achievementsId[0]);
                }
                break;
            case 1:
                if (score > 5000) {
                    Unlock(achievementsId[1]);
                }
                break;
            case 2:
                if (score > 3500) {
                    Unlock(achievementsId[2]);
                }
                break;
            case 3:
                if (score > 6500) {
                    Unlock(achievementsId[4]);
				}
				else if (score > 1500) {
                    Unlock(achievementsId[3]);
				}
                break;
        }
    }

    public void Unlock(string id) {
        // The service report is sent on every call, even for an ID already unlocked locally, and
        // its result is only logged.
        if (Application.internetReachability != NetworkReachability.NotReachable && Social.localUser.authenticated) {
            Social.ReportProgress(id, 100, OnReportAchievement);
        }

        // The notification and save happen only the first time an ID becomes unlocked locally.
        if (!string.IsNullOrEmpty(id) && !IsUnlocked(id)) {
            achievements[id] = true;

            if (achievementsTitles.ContainsKey(id)) {
                MonoBehaviorSingleton<NotificationManager>.Instance.ShowNotification(achievementsTitles[id].ToUpper() + " ACHIEVEMENT UNLOCKED!");
            }
            else {
                MonoBehaviorSingleton<NotificationManager>.Instance.ShowNotification("ACHIEVEMENT UNLOCKED!");
            }

            Save();
        }
    }

    private void OnReportAchievement(bool success) {
        Debug.Log("Achievement Report: " + success);
    }


    public bool IsUnlocked(string id) {
        if (string.IsNullOrEmpty(id)) {
            return false;
        }

        if (achievements.ContainsKey(id)) {
            return achievements[id];
        }

        return false;
    }

    private void Load() {
        string savedValue = PlayerPrefs.GetString(AchievementKey, string.Empty);

        if (!string.IsNullOrEmpty(savedValue)) {
            // The stored string is semicolon-separated, so "a;b" restores IDs a and b; empty
            // entries are dropped.
            string[] achievements = savedValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string item in achievements) {
                this.achievements[item] = true;
            }
        }
    }

    private void Save() {
        string savedValue = string.Empty;

        // Only IDs marked true are written, joined with semicolons and no trailing separator.
        foreach (string item in achievements.Keys) {
            if (achievements[item] == true) {
                if (!string.IsNullOrEmpty(savedValue)) {
                    savedValue += ";";
                }

                savedValue += item;
            }
        }

        PlayerPrefs.SetString(AchievementKey, savedValue);
    }

    public void Sync() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Social.LoadAchievements(OnLoad);
        }
    }

    private void OnLoad(IAchievement[] loaded) {
        // Clearing first keeps IDs queued by an earlier Sync from being reported twice.
        reportAchievement.Clear();

        foreach (IAchievement achievement in loaded) {
            if (achievement.completed) {
                achievements[achievement.id] = true;
            }
        }

        // An ID unlocked locally but not completed on the service is queued, such as one unlocked
        // while offline.
        foreach (string item in achievements.Keys) {
            bool isFound = false;
            if (achievements[item] == true) {
                foreach (IAchievement achievement in loaded) {
                    if (achievement.completed && achievement.id == item) {
                        isFound = true;
                        break;
                    }
                }

                if (!isFound) {
                    reportAchievement.Enqueue(item);
                }
            }
        }

        // Only the first report is sent here; OnReport sends each following one.
        if (reportAchievement.Count > 0 && Application.internetReachability != NetworkReachability.NotReachable) {
            string item = reportAchievement.Dequeue();
            Debug.Log("Reporting: " + item);
            Social.ReportProgress(item, 100, OnReport);
        }
    }

    private void OnReport(bool success) {
        Debug.Log("On Report: " + success);

        // A failed report or lost connection stops the chain, leaving the rest queued until the
        // next Sync clears and rebuilds the queue.
        if (success && reportAchievement.Count > 0 && Application.internetReachability != NetworkReachability.NotReachable) {
            string item = reportAchievement.Dequeue();
            Debug.Log("Reporting: " + item);
            Social.ReportProgress(item, 100, OnReport);
        }
    }
}
