/*
 * Supplies the SoundList base with the music table, whose ids start at 1000 so they stay apart
 * from the effect ids that start at 0. On Start it runs the base start-up first and then asks
 * SoundManager to play SND_MUSIC_INTRO (1000), the first entry in the table.
 */
using UnityEngine;

public class SoundListJack : SoundList
{
    private SoundProp[] sounds = new SoundProp[]
    {
        new SoundProp(1000, "MusicIntro", 1, true, SndType.SND_MUSIC, 35),
        new SoundProp(1001, "MusicInGame", 1, true, SndType.SND_MUSIC, 20),
        new SoundProp(1002, "MusicContinue", 1, true, SndType.SND_MUSIC, 20),
        new SoundProp(1003, "MusicGameOver", 1, false, SndType.SND_MUSIC, 35),
        new SoundProp(1004, "MusicPause", 1, true, SndType.SND_MUSIC, 35),
        new SoundProp(1005, "MusicDebrief", 1, true, SndType.SND_MUSIC, 35),
    };

    void Start()
    {
        base.Start();
        // Called after base.Start.
        SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_INTRO);
    }

    public override int GetByName(string soundName)
    {
        for (int i = 0; i < sounds.Length; ++i)
        {
            if (string.Compare(sounds[i].name, soundName, true) == 0)
            {
                return sounds[i].id;
            }
        }
        return -1;
    }

    protected override SoundProp[] GetSoundProps() { return sounds; }

    public override int GetFirstIdNum() { return 1000; } 
}
