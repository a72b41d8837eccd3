/*
 * Describes one shop entry: its identity, currency type, display text, in-app product link and a
 * per-level price list. Prices live in CostByLevel, which is filled through AddNewSoftCost or
 * replaced by SetCostPerLevel. CurrencyCost reads the entry for the current purchase count,
 * clamped to the list. The Set methods return the same instance so a catalog can chain calls after
 * construction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ShopItem{

    public const string AnalyticsDollarSymbol = "USD";
    /// <summary>
    /// Leaves CostByLevel empty, so CurrencyCost reads 0 until a cost is added.
    /// </summary>
    public ShopItem()
    {
        //default init
        TitleText = null;
        PlayerPrefsKey = null;
        Units = 1;
        MaxPurchases = 1;
        Consumable = false;
        IsAdItem = false;
        Description = null;
        DescriptionModifier = null;
        InAppsID = string.Empty;
        CheatConsoleCode = CheatConsoleCode.NONE;
    }

    public ShopItem(string id, ShopItemType type, string imageName, ShopCurrencyType currencyType, int currencyCost, 
    		string titleText = null, string playerPrefsKey = null, int units = 1, int maxPurchases = 1, 
    		bool consumable = false, bool isAdItem = false, string description = null, string descriptionModifier = null, string inAppsID= "" , decimal analyticsCostInDollars = new decimal(), CheatConsoleCode cheatConsoleCode = CheatConsoleCode.NONE)
    {
        Id = id;
        Type = type;
        ImageName = imageName;

        // AddNewSoftCost also increments MaxPurchases, but MaxPurchases is assigned from the
        // argument below, so after construction it equals maxPurchases.
        AddNewSoftCost(currencyCost);

        Consumable = consumable;
        MaxPurchases = maxPurchases;
        TitleText = titleText;
        IsAdItem = isAdItem;
        PlayerPrefsKey = playerPrefsKey;
        Units = units;
        CurrencyType = currencyType;
        Description = description;
        DescriptionModifier = descriptionModifier;
        InAppsID = inAppsID;
        AnalyticsCostInDollars = analyticsCostInDollars;
        CheatConsoleCode = cheatConsoleCode;
        
    }

	public bool IsSelected = false;
	public string Id;
	public ShopItemType Type;
	public string ImageName;
	public bool Consumable;
	public int MaxPurchases;

	/// <summary>
	/// Holds the price for each purchase level and is indexed by CurrentPurchases through
	/// CurrencyCost.
	/// </summary>
	public List<int> CostByLevel = new List<int>();

	public string TitleText;

	public bool IsAdItem;

	public string PlayerPrefsKey;
	public int Units = 1;
	public string Description;
	public string DescriptionModifier;
	public ShopCurrencyType CurrencyType { set; get; }
	public int CurrentPurchases { get; set; }
	/// <summary>
	/// Clamps CurrentPurchases into the list. With costs 10, 20, 30, a count of 5 uses index 2 and
	/// returns 30, a count of -1 returns 10, and an empty list returns 0.
	/// </summary>
	public int CurrencyCost
	{
		get
		{
			int index = CurrentPurchases;
			if(index < 0)
			{
				index = 0;
			}
			else if(CostByLevel.Count <= index)
			{
				index = CostByLevel.Count - 1;
			}

			return CostByLevel.Count == 0 ? 0 : CostByLevel[index];
		}
		set{}
	}

    public string InAppsID = string.Empty;
    public string CustomTextCost = string.Empty;

    public SolnoLioProductInfo InAppItem;

    public decimal AnalyticsCostInDollars;
	public CheatConsoleCode CheatConsoleCode;

	/// <summary>
	/// Appends one more price level and raises MaxPurchases by one, so each added level also allows
	/// one more purchase.
	/// </summary>
	public ShopItem AddNewSoftCost(int softCurrencyCost)
	{
		CostByLevel.Add(softCurrencyCost);
		MaxPurchases++;
		return this;
	}

	public ShopItem SetPlayerPrefsKey(string key)
	{
		PlayerPrefsKey = key;
		return this;
	}

	public ShopItem SetUnits(int units)
	{
		Units = units;
		return this;
	}

	public ShopItem SetDescription(string description)
	{
		Description = description;
		return this;
	}
	
	public ShopItem SetDescriptionModifier(string descriptionModifier)
	{
		DescriptionModifier = descriptionModifier;
		return this;
	}

	public ShopItem SetInAppsID(string inAppsID)
	{
		InAppsID = inAppsID;
		return this;
	}

    public ShopItem SetAnalyticsCostInDollars(decimal cost)
    {
        AnalyticsCostInDollars = cost;
        return this;
    }

	public ShopItem SetCheatConsoleCode(CheatConsoleCode cheatConsoleCode)
	{
		CheatConsoleCode = cheatConsoleCode;
		return this;
	}

	/// <summary>
	/// Unlike AddNewSoftCost, replacing the list leaves MaxPurchases unchanged; an empty array
	/// empties the list, so CurrencyCost then returns 0.
	/// </summary>
	public ShopItem SetCostPerLevel(int[] prices)
	{
		// Null prices (a server entry with an empty price list) keep the costs the item has.
		if(prices == null) return this;
		CostByLevel.Clear();
		for(int i = 0; i < prices.Length; i++)
		{
			CostByLevel.Add(prices[i]);
		}

		return this;
	}
}
