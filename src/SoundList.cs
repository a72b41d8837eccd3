/*
 * Base of the sound tables (SoundListGlobal, SoundListJack). Start hands the subclass's table to
 * SoundManager; the subclasses call it as base.Start() from their own Start.
 */
using UnityEngine;

public abstract class SoundList : MonoBehaviour
{
	protected abstract SoundProp[] GetSoundProps();

	public abstract int GetFirstIdNum();

	public abstract int GetByName(string soundName);

	protected void Start()
	{
		SoundManager.AddSounds(GetSoundProps());
	}
}
