/*
 * One row of a sound table: the id the game plays it by, the clip name, its volume, whether it
 * loops, whether it is an effect or music, and its priority. The short form is a one-shot effect.
 */
public class SoundProp
{
	public int id;
	public string name;
	public float volume;
	public bool loop;
	public SndType type;
	public int priority;

	public SoundProp(int id, string name, float volume, int priority)
		: this(id, name, volume, false, SndType.SND_FX, priority)
	{
	}

	public SoundProp(int id, string name, float volume, bool loop, SndType type, int priority)
	{
		this.id = id;
		this.name = name;
		this.volume = volume;
		this.loop = loop;
		this.type = type;
		this.priority = priority;
	}
}
