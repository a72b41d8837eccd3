/// <summary>
/// Data-free event whose name string is OnPlayerRespawn, not its class name.
/// </summary>
public class OnPlayerWillRespawn : GameEvent
{
    public const string NAME = "OnPlayerRespawn";

    public OnPlayerWillRespawn()
    {
        this.name = NAME;
    }
}
