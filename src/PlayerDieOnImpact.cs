/// <summary>
/// Game event with no payload, identified only by its PlayerDieOnImpact name.
/// </summary>
public class PlayerDieOnImpact : GameEvent
{
    public const string NAME = "PlayerDieOnImpact";

    public PlayerDieOnImpact()
    {
        this.name = NAME;
    }
}
