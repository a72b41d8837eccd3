/// <summary>
/// Data-free internal event with one shared static Instance available for reuse.
/// </summary>
class SoftCurrencyPickup : GameEvent
{
    public const string NAME = "SoftCurrencyPickup";

    public static SoftCurrencyPickup Instance = new SoftCurrencyPickup();

    public SoftCurrencyPickup()
    {
        this.name = NAME;
    }
}
