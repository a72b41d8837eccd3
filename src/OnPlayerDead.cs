/// <summary>
/// Game event with no payload, matched by listeners through its name.
/// </summary>
public class OnPlayerDead : GameEvent
{
    public const string NAME = "OnPlayerDead";

    public OnPlayerDead()
    {
        this.name = NAME;
    }
}
