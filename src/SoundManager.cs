/*
 * Plays sound effects and music by id, from the tables that the SoundList components register.
 * PlaySound returns a handle; a looping sound keeps playing until StopSound gets its handle or a
 * FadeOutAll ends. One music plays at a time. Fades run in real time, so they also end while the
 * game is paused, and call their callback when they end; a new fade replaces a running one.
 * The audio output itself is the engine's: this class keeps the ids, handles, volumes, the
 * current music and the fade timing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviorSingleton<SoundManager>
{
	private Dictionary<int, SoundProp> sounds = new Dictionary<int, SoundProp>();
	private Dictionary<int, SoundProp> loops = new Dictionary<int, SoundProp>();
	private int lastHandle = 0;

	private int currentMusicId = -1;
	private bool musicPlaying = false;
	private float musicVolume = 1f;
	private float fxVolume = 1f;

	private bool fading = false;
	private bool fadeIn;
	private bool fadeAll;
	private float fadeTime;
	private float fadeElapsed;
	private SoundManagerCallback fadeDone;

	public static float MusicVolume
	{
		set { Instance.musicVolume = value; }
	}

	public static float FxVolume
	{
		set { Instance.fxVolume = value; }
	}

	public static int CurrentMusicId
	{
		get { return Instance.currentMusicId; }
	}

	public static void AddSounds(SoundProp[] props)
	{
		SoundManager sm = Instance;
		for (int i = 0; i < props.Length; i++)
		{
			sm.sounds[props[i].id] = props[i];
		}
	}

	/// <summary>
	/// Returns the handle of the sound, or -1 when no table holds the id.
	/// </summary>
	public static int PlaySound(int id)
	{
		SoundManager sm = Instance;
		SoundProp prop;
		if (!sm.sounds.TryGetValue(id, out prop))
		{
			return -1;
		}
		sm.lastHandle++;
		if (prop.loop)
		{
			sm.loops[sm.lastHandle] = prop;
		}
		return sm.lastHandle;
	}

	public static int PlaySound<T>(T id)
	{
		return PlaySound(Convert.ToInt32(id));
	}

	public static int PlaySound(Vector3 pos, int id)
	{
		return PlaySound(id);
	}

	public static void StopSound(int handle)
	{
		Instance.loops.Remove(handle);
	}

	public static void PlayMusic(int id)
	{
		SoundManager sm = Instance;
		if (sm.sounds.ContainsKey(id))
		{
			sm.currentMusicId = id;
			sm.musicPlaying = true;
		}
	}

	public static bool IsPlayingMusic()
	{
		return Instance.musicPlaying;
	}

	public static void FadeInMusic(int id, float seconds, SoundManagerCallback done = null)
	{
		PlayMusic(id);
		Instance.StartFade(seconds, true, false, done);
	}

	public static void FadeOutMusic(float seconds, SoundManagerCallback done)
	{
		Instance.StartFade(seconds, false, false, done);
	}

	/// <summary>
	/// Fades out the music and the looping sounds.
	/// </summary>
	public static void FadeOutAll(float seconds, SoundManagerCallback done)
	{
		Instance.StartFade(seconds, false, true, done);
	}

	private void StartFade(float seconds, bool fadeIn, bool fadeAll, SoundManagerCallback done)
	{
		fading = true;
		this.fadeIn = fadeIn;
		this.fadeAll = fadeAll;
		fadeTime = seconds;
		fadeElapsed = 0f;
		fadeDone = done;
	}

	void Update()
	{
		if (!fading)
		{
			return;
		}
		fadeElapsed += Time.unscaledDeltaTime;
		if (fadeElapsed < fadeTime)
		{
			return;
		}

		fading = false;
		if (!fadeIn)
		{
			musicPlaying = false;
			if (fadeAll)
			{
				loops.Clear();
			}
		}
		SoundManagerCallback done = fadeDone;
		fadeDone = null;
		if (done != null)
		{
			done();
		}
	}
}
