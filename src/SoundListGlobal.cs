/*
 * Supplies the SoundList base with the shared table of sound effects, footsteps, traps, pickups,
 * UI clicks and fireworks. The ids run from 0 upward, and GetFirstIdNum reports that 0; the music
 * list uses ids from 1000 instead. The base reads the table through GetSoundProps, and GetByName
 * turns a clip name into its id by a linear, case-insensitive search.
 */
using UnityEngine;

public class SoundListGlobal : SoundList
{
	/// <summary>
	/// Each id here equals its array position, 0 to 42. GetByName returns the stored id field
	/// rather than the position, so callers get whatever id an entry declares.
	/// </summary>
	private SoundProp[] sounds = new SoundProp[]
    {
        new SoundProp(0, "Jack_Jump", 1, 100),
        new SoundProp(1, "Jack_JumpDouble", 1, 100),
        new SoundProp(2, "Jack_JumpLanding", 1, false, SndType.SND_FX, 80),

        new SoundProp(3, "Jack_Step_Normal_1", 1, true, SndType.SND_FX, 100),
        new SoundProp(4, "Jack_Step_Normal_2", 1, true, SndType.SND_FX, 100),
        new SoundProp(5, "Jack_Step_Roof_1", 1, true, SndType.SND_FX, 100),
        new SoundProp(6, "Jack_Step_Roof_2", 1, true, SndType.SND_FX, 100),

        new SoundProp(7, "Jack_DragLoop", 1, true, SndType.SND_FX, 100),

        new SoundProp(8, "Jack_Bounce", 1, false, SndType.SND_FX, 100),
        new SoundProp(9, "Jack_Respawn", 1, false, SndType.SND_FX, 100),
        new SoundProp(10, "Jack_Accelerator", 1, false, SndType.SND_FX, 100),
        new SoundProp(11, "Jack_Death", 1, false, SndType.SND_FX, 100),
        new SoundProp(12, "Jack_Struggle1", 1, false, SndType.SND_FX, 70),
        new SoundProp(13, "Jack_Struggle2", 1, false, SndType.SND_FX, 70),
        new SoundProp(14, "Jack_Struggle3", 1, false, SndType.SND_FX, 70),
        new SoundProp(15, "Jack_Elevator", 1, false, SndType.SND_FX, 100),
        new SoundProp(16, "Jack_BreakRope", 1, false, SndType.SND_FX, 70),
        new SoundProp(17, "Jack_Laugh", 1, false, SndType.SND_FX, 70),
        new SoundProp(18, "Jack_ElectricShock", 1, false, SndType.SND_FX, 70),
		new SoundProp(19, "Trap_GenericExplosion", 1, false, SndType.SND_FX, 50),

        new SoundProp(20, "Trap_BombSphereActivation", 1, false, SndType.SND_FX, 100),
        new SoundProp(21, "Trap_LaserLoop", 1, true, SndType.SND_FX, 10),
        new SoundProp(22, "Trap_LaserHit", 1, false, SndType.SND_FX, 20),
        new SoundProp(23, "Trap_Neon1", 1, false, SndType.SND_FX, 20),
        new SoundProp(24, "Trap_Neon2", 1, false, SndType.SND_FX, 20),
        new SoundProp(25, "Trap_Neon3", 1, false, SndType.SND_FX, 20),

        new SoundProp(26, "Pickup_Gem", 1, 100),
        new SoundProp(27, "Pickup_Gem_Money", 1, 100),
        new SoundProp(28, "Pickup_Coin", 1, 100),
        new SoundProp(29, "Pickup_Resurrect", 1, false, SndType.SND_FX, 100),
        new SoundProp(30, "Pickup_Crate", 1, false, SndType.SND_FX, 100),

        new SoundProp(31, "UI_Click", 1, 100),
        new SoundProp(32, "UI_Purchase", 1, 100),
        new SoundProp(33, "UI_LevelUp", 1, 100),
        new SoundProp(34, "UI_Countdown", 1, 100),
        new SoundProp(35, "UI_Countdown2", 1, 100),

		// fireworks sounds list
		new SoundProp(36, "Fireworks - Crackle001", 1, 70),
		new SoundProp(37, "Fireworks - Crackle003", 1, 70),
		new SoundProp(38, "Fireworks - Pow001", 1, 70),
		new SoundProp(39, "Fireworks - Pow002", 1, 70),
		new SoundProp(40, "Fireworks - Swoosh003", 1, 60),
		new SoundProp(41, "Fireworks - Swoosh006", 1, 60),

		// coins deposited (Tapjoy earnings) use the purchase clip
		new SoundProp(42, "UI_Purchase", 1, 100),
    };

    /// <summary>
    /// Unity calls only this subclass Start, so the explicit base.Start() is what runs the base
    /// class start-up.
    /// </summary>
    void Start()
    {
        base.Start();
    }

    /// <summary>
    /// The first entry whose name matches ignoring case wins, so "ui_click" gives 31. An unknown or
    /// null name matches nothing and yields -1.
    /// </summary>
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

    /// <summary>
    /// Hands the base class the same array instance, not a copy.
    /// </summary>
    protected override SoundProp[] GetSoundProps() { return sounds; }

    /// <summary>
    /// Matches the lowest id in the table above.
    /// </summary>
    public override int GetFirstIdNum() { return 0; } 
}
