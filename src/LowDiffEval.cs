/*
 * Counts consecutive qualifying runs in PlayerPrefs and returns true on every third one, resetting
 * the count whenever a run does not qualify.
 */
using UnityEngine;


public class LowDiffEval : PriorityEvaluatorBase  { 

	//Minimum score accepted before show Incentives popup
	private const float MIN_SCORE = 100;

	//Disk key for storing the counter
	private const string COOL_DOWN_KEY = "ldi_cld";

	//Number of times we have to pass by with low difficulty
	private const int COOL_DOWN = 3;

	private int count;


    //-------------------------------------------------------------------------
    // Select IncentiveMenu if:
	//		The current difficulty is low, and the last three times we also has the low difficulty
    public override bool Evaluate() { 
		bool show = false;
		count = PlayerPrefs.GetInt(COOL_DOWN_KEY, 0);
		// A run qualifies when the difficulty level is above zero and the score is under 100; a
		// stored 2 plus a qualifying run reaches 3, shows the prompt and saves 0.
		if(PlayerAccount.Instance.CurrentDifficultyLevel > 0 && ScoreManager.Instance.Score < MIN_SCORE) {
			count++;
			if(count >= COOL_DOWN) {
				count = 0;
				show = true;
			}
		} else {
			count = 0;
		}
		PlayerPrefs.SetInt(COOL_DOWN_KEY, count);
		return show;
    } // Evaluate 

} // LowDiffEval
