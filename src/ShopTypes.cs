/// <summary>
/// Shop enums: the state of the not-enough-money popup, the currency type, the item type and the
/// shop screen.
/// </summary>
public enum PopUpNotEnoughMoneyState {
	CURRENCY = 0,
	RESURRECTS = 1,
	TORVADOR_MONEY = 2
}

public enum ShopCurrencyType {
	SOFT = 0,
	HARD = 1
}

public enum ShopItemType {
	NONE = 0,
	CHARACTER = 1,
	SKILL = 2,
	RESURRECT = 3,
	COIN = 4
}

/// <summary>
/// DISABLE is 5, after the shop screens, so it is not the default; a ShopState that was never set
/// is CATEGORIES.
/// </summary>
public enum ShopState {
	CATEGORIES = 0,
	CHARACTERS = 1,
	SKILLS = 2,
	RESURRECTS = 3,
	COINS = 4,
	DISABLE = 5
}
