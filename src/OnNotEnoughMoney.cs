/// <summary>
/// Two GameEvent types: one names a money shortfall and carries its currency, which
/// PopUpNotEnoughMoney reads, and the other names a resurrect shortfall.
/// </summary>
public class OnNotEnoughMoney : GameEvent
{
	public const string NAME = "OnNotEnoughMoney";
	public ShopCurrencyType CurrencyType;

	public OnNotEnoughMoney(ShopCurrencyType currencyType)
	{
		name = NAME;
		CurrencyType = currencyType;
	}
}

public class OnNotEnoughResurrects : GameEvent
{
	public const string NAME = "OnNotEnoughResurrects";

	public OnNotEnoughResurrects()
	{
		name = NAME;
	}
}
