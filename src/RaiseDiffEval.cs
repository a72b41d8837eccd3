/*
 * Returns true on the third consecutive run in which the score reached the next level's unlock
 * score while levels remain locked; the streak is kept in PlayerPrefs.
 */
using UnityEngine;


public class RaiseDiffEval : PriorityEvaluatorBase { 
    //Disk key for storing the counter
    private const string COOL_DOWN_KEY = "rdi_cld";
    
    //Number of times we have to pass by with a level to unlock
    private const int COOL_DOWN = 3;
    
    private int count;
    
    
    //-------------------------------------------------------------------------
    // Select IncentiveMenu if:
    //		The user can unlock a new difficulty level, and the last three times we also had this option
    public override bool Evaluate() { 
        bool show = false;
        // The field is reloaded on every call, so PlayerPrefs holds the only lasting streak.
        count = PlayerPrefs.GetInt(COOL_DOWN_KEY, 0);
        if(ScoreManager.Instance.AreMoreLevelsToUnlock() &&
           ScoreManager.Instance.Score >= ScoreManager.Instance.GetScoreLevelForUnlockNextLevel()) { 
            count ++;
            if(count >= COOL_DOWN) {
                show = true;
                count = 0;
            }
        } else {
            // Any run that misses either condition saves 0; e.g. two qualifying runs and then one
            // miss means three more are needed.
            count = 0;
        }
        PlayerPrefs.SetInt(COOL_DOWN_KEY, count);
        return show;
    } // Evaluate 


} // RaiseDiffEval
