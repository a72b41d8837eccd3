/// <summary>
/// Data-free game event recognised only by the name OnPlayerRespawningNow.
/// </summary>
public class OnPlayerRespawningNow : GameEvent
{
    public const string NAME = "OnPlayerRespawningNow";

    public OnPlayerRespawningNow()
    {
        this.name = NAME;
    }
}
