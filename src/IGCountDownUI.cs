/*
 * Runs a countdown on a Text. Each number shrinks into place and plays a tick, then holds before
 * the next number; after the numbers it shows "GO!" and finally unpauses the game through
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class IGCountDownUI : MonoBehaviour
{
	private enum State
	{
		SCALING,
		SHOWING,
	}
	
	public Text text;
	public int TotalCount = 4;
	float maxScale = 3;
	float minScale = 1;
	
	float acumulatedtime = 0;
	float accumtime;
	int counter;
	State state;
	
	void OnEnable()
	{
		counter = TotalCount;
		accumtime = 0;
		text.text = (counter - 1).ToString();
		state = State.SCALING;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Unscaled time keeps the countdown running while the game is paused, and the factor 4
		// makes each phase last a quarter of a second.
		accumtime += Time.unscaledDeltaTime * 4;
		
		switch(state)
		{
		case State.SCALING:
			if(accumtime < 1)
			{
				// The scale falls from 4 (3 + 1) at accumtime 0 towards 1 as accumtime reaches 1.
				text.gameObject.transform.localScale = Vector3.one * (maxScale - (accumtime * maxScale) + minScale);
			}
			else
			{
				// Each number plays SND_COUNTDOWN, while the "GO!" phase, where counter is 1,
				// plays SND_COUNTDOWN2.
				if(counter > 1)
					SoundManager.PlaySound(SndId.SND_COUNTDOWN);
				else
					SoundManager.PlaySound(SndId.SND_COUNTDOWN2);
				accumtime = 0;
				state = State.SHOWING;
			}
			break;
		case State.SHOWING:
			if(accumtime >= 1)
			{
				accumtime = 0;
				state = State.SCALING;
				
				accumtime = 0;
				counter--;
				
				// With TotalCount 4 the texts go 3, 2, 1, GO!, and counter reaching 0 ends the
				// countdown.
				if(counter == 0)
				{
					GameManager.Instance.UnPauseGameEnd();
				}
				else if(counter == 1)
				{
					text.text = "GO!";
				}
				else
				{
					text.text = (counter - 1).ToString();
					text.gameObject.transform.localScale = Vector3.one * 0;
				}
			}
			break;
		}
	}
}
