/// <summary>
/// Internal event carrying a SoftCurrency amount that defaults to 0, with a single shared static
/// Instance created once whose public amount can be overwritten.
/// </summary>
class SoftCurrencyPackPickup : GameEvent
{
    public const string NAME = "SoftCurrencyPackPickup";

    public int SoftCurrency;

    public static SoftCurrencyPackPickup Instance = new SoftCurrencyPackPickup();

    public SoftCurrencyPackPickup(int softCurrency = 0)
    {
        this.name = NAME;
        this.SoftCurrency = softCurrency;
    }
}
