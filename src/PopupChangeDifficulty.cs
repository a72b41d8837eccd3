/*
 * Difficulty chooser whose toggles are indexed by difficulty level. On enable they reflect the
 * saved level and how far the player has unlocked, and the description says what unlocks the next
 * level. Closing the popup saves the selected level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupChangeDifficulty : MonoBehaviour 
{
	public GUI3DPopFrontTransition transition;
	
	public Toggle[] difficulties;
	public string[] difficultiesTexts;
	
	public Text description;
	
	void OnEnable()
	{
		if(difficulties != null)
		{
			int levelAvailable = ScoreManager.Instance.GetMaxLevelAvailable();
			for(int i=0; i < difficulties.Length; i++)
			{
				Toggle t = difficulties[i];
				if(t != null)
				{
					if(PlayerAccount.Instance.CurrentDifficultyLevel == i)
					{
						t.isOn = true;
                        t.interactable = true;
					}
					else
					{
						// Only levels up to the highest unlocked one can be picked, so with level
						// 1 unlocked, toggle 2 is disabled.
						t.interactable = i <= levelAvailable;
						t.isOn = false;
					}
					
				}
			}
		}
		
		if(description != null) 
		{
			string str = string.Empty;
			
			if(ScoreManager.Instance.AreMoreLevelsToUnlock())
			{
				// difficultiesTexts needs an entry at the index of the highest unlocked level;
				// when there is nothing left to unlock, the text is empty.
				str = string.Format("Score {0} in mode {1} to unlock next level", (int)ScoreManager.Instance.GetScoreLevelForUnlockNextLevel(), difficultiesTexts[ScoreManager.Instance.GetMaxLevelAvailable()]);
			}
			description.text = str;
		}	
	}
	
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close ();
		}
	}
	
	public void UIClose()
	{
		Close();
	}
	
	public void Close()
	{
		transition.StartOutroTransition();
		SaveDifficultyLevel();
	}

	private void SaveDifficultyLevel()
	{
		if(difficulties != null)
		{
			for(int i=0; i < difficulties.Length; i++)
			{
				Toggle t = difficulties[i];
				if(t != null)
				{
					// The first toggle that is on wins, and Save runs only when the level changed;
					// if no toggle is on, nothing is saved.
					if(t.isOn)
					{
						if(PlayerAccount.Instance.CurrentDifficultyLevel != i)
						{
							PlayerAccount.Instance.CurrentDifficultyLevel = i;
							PlayerAccount.Instance.Save();
						}
						
						return;
					}
				}
			}
		}
	}
}
