/// <summary>
/// Data-free game event recognised by its PlayerDieFalling name string.
/// </summary>
public class PlayerDieFalling : GameEvent
{
    public const string NAME = "PlayerDieFalling";

    public PlayerDieFalling()
    {
        this.name = NAME;
    }
}
