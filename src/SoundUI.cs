/*
 * Plays the click sound when a UI button calls PlayButtonSound.
 */
using UnityEngine;

public class SoundUI : MonoBehaviour {

    public SoundUI()
    { }

	public void PlayButtonSound()	{
		SoundManager.PlaySound(SndId.SND_CLICK);
	}
}
