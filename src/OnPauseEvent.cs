/// <summary>
/// Pause event whose Paused flag starts true until a sender changes it.
/// </summary>
public class OnPauseEvent : GameEvent
{
    public const string NAME = "OnPauseEvent";
    public bool Paused = true;

    public OnPauseEvent()
    {
        this.name = NAME;
    }
}
