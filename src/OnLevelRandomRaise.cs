/// <summary>
/// Game event carrying a level number and a forced flag, both set by its constructor.
/// </summary>
public class OnLevelRandomRaise : GameEvent
{
    public const string NAME = "OnLevelRandomRaise";

    public OnLevelRandomRaise(int lvlNum, bool forced)
    {
        this.name = NAME;

        this.lvlNum = lvlNum;
        this.forced = forced;
    }

    public int lvlNum;
    public bool forced;
}
