/*
 * Keeps the catalogue of purchasable items (characters, resurrect packs, skills and coin packs),
 * grouped first by ShopItemType and then by id, and carries out purchases against PlayerAccount.
 * Initialize starts the billing singleton. LoadItems then builds every definition, restores
 * purchase counts from PlayerPrefs and asks the billing class to collect the coin product ids,
 * which needs the coin items to exist already. Lookups by id, store product id or cheat code all
 * read the same nested dictionary. Buying passes through CanBuyItem and HasEnoughMoneyForBuyItem
 * before BuyItem updates counts, currency, skill levels and stats; store purchases return through
 * OnPurchased, which calls BuyItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop : MonoBehaviorSingleton<Shop> 
{

	/* Store all available item definitions by their IDs here! */
	private Dictionary<ShopItemType, Dictionary<string, ShopItem>> itemDefinitions = new Dictionary<ShopItemType, Dictionary<string, ShopItem>>();
    /// <summary>
    /// Items flagged IsSelected through SetSelectItem, kept so UnselectAll can clear their flags
    /// without scanning the whole catalogue.
    /// </summary>
    private List<ShopItem> selectedItems = new List<ShopItem>();

    protected override void Initialize()
    {
        // The billing singleton is initialised before LoadItems, whose last step asks that same
        // singleton to build the coin product ids.
        MonoBehaviorSingleton<ShopInAppsBilling>.Instance.InitSolnoLioInApp();
        LoadItems();
    }

	/// <summary>
	/// Applies per-level prices from startup data to items that are already defined. The numeric
	/// type is cast to ShopItemType, and an entry whose type or id has no definition is skipped, so
	/// this never adds items.
	/// </summary>
	public void RefreshShopItems(StartupInfo.ShopItem[] shopItems){

		for (int i = 0; i < shopItems.Length; i++) {
			StartupInfo.ShopItem singleItem = shopItems[i];
			var shopItem = GetItem((ShopItemType) singleItem.type, singleItem.id);

			if(shopItem != null)
				shopItem.SetCostPerLevel(singleItem.prices);
		}

	}

	/* Put all character declarations here */
	protected virtual void LoadItems()
    {
        // Jack is the only character given a literal 0 where the others take a ShopProperties
        // price constant. Each chained setter acts on the instance AddItemDefinition stored,
        // because that method returns the item it was passed.
        AddItemDefinition(new ShopItem("Jack", ShopItemType.CHARACTER,
                                               "Jack", ShopCurrencyType.SOFT,
                                               0, "Jack", null, 1, 1, false, false, null, null, string.Empty)).SetDescription(string.Empty).SetDescriptionModifier(string.Empty).SetCheatConsoleCode(CheatConsoleCode.CHAR_JACK);

        AddItemDefinition(new ShopItem("Baseballer", ShopItemType.CHARACTER,
                                               "Baseballer", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_BASEBALLER_PRICE, "'Home Run' John", null, 1, 1, false, false, null, null, string.Empty))
            .SetDescription("Johnny Dash has the most amazing sweep moves.")
            .SetDescriptionModifier("Slide Duration").SetCheatConsoleCode(CheatConsoleCode.CHAR_BASEBALLER);

        AddItemDefinition(new ShopItem("Scientist", ShopItemType.CHARACTER,
                                               "Scientist", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_SCIENTIST_PRICE, "Dr. Jekyll", null, 1, 1, false, false, null, null, string.Empty))
            .SetDescription("Dr. Jekyll’s scientific has the formula to improve the stand up recovery time!").SetDescriptionModifier("Fast Recovery").SetCheatConsoleCode(CheatConsoleCode.CHAR_SCIENTIST);

        AddItemDefinition(new ShopItem("Robot", ShopItemType.CHARACTER,
                                               "Robot", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_ROBOT_PRICE, "Jax-3000", null, 1, 1, false, false, null, null, string.Empty)).SetDescription("The JAX-3000 model has an integrated magnet booster upgrade.").SetDescriptionModifier("Magnet").SetCheatConsoleCode(CheatConsoleCode.CHAR_ROBOT);

        AddItemDefinition(new ShopItem("Rugbier", ShopItemType.CHARACTER,
                                               "Rugbier", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_RUGBIER_PRICE, "'Stiff-Arm' Josh", null, 1, 1, false, false, null, null, string.Empty)).SetDescription("Josh’s agility grants him an astonishing flying dash!").SetDescriptionModifier("Flying Dash").SetCheatConsoleCode(CheatConsoleCode.CHAR_RUGBIER);

        AddItemDefinition(new ShopItem("Parkour", ShopItemType.CHARACTER,
                                               "Parkour", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_PARKOUR_PRICE, "'Wall Runner' Jagger", null, 1, 1, false, false, null, null, string.Empty)).SetDescription("Jagger's special skills enable him to run on walls like no one else!").SetDescriptionModifier("Wall Run").SetCheatConsoleCode(CheatConsoleCode.CHAR_PARKOUR);

        AddItemDefinition(new ShopItem("Diesel", ShopItemType.CHARACTER,
                                               "Diesel", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_DIESEL_PRICE, "Jake Diesel", null, 1, 1, false, false, null, null, string.Empty)).SetDescription("Jake’s acrobatic abilities allow him to perform an extra mid air jump.").SetDescriptionModifier("Extra Jump").SetCheatConsoleCode(CheatConsoleCode.CHAR_DIESEL);

        AddItemDefinition(new ShopItem("Irish", ShopItemType.CHARACTER,
                                               "Irish", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_IRISH_PRICE, "Lucky Jarlath", null, 1, 1, false, false, null, null, string.Empty)).SetDescription("Jarlath has a keen eye for treasure. It just keeps popping in his way!").SetDescriptionModifier("Luck").SetCheatConsoleCode(CheatConsoleCode.CHAR_IRISH);


        /* Put all resurrect definitions here */
        AddItemDefinition(new ShopItem("Pack1", ShopItemType.RESURRECT,
                                               "Pack1", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_RESURRECT_P1, "1 RESURRECT", null, 1, 1, true, true, null, null, string.Empty));
        // The resurrect ids Pack1, Pack3 and Pack12 live under RESURRECT, so the coin Pack1 and
        // Pack3 added later under COIN are not treated as duplicates.
        AddItemDefinition(new ShopItem("Pack3", ShopItemType.RESURRECT,
                                               "Pack2", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_RESURRECT_P2, "PACK x 3", null, 3, int.MaxValue, true, false, null, null, string.Empty));
        AddItemDefinition(new ShopItem("Pack12", ShopItemType.RESURRECT,
                                               "Pack3", ShopCurrencyType.SOFT,
                                               ShopProperties.CHAR_RESURRECT_P3, "PACK x 12", null, 12, int.MaxValue, true, false, null, null, string.Empty));

        // Help texts shared by the skill definitions below; each one is assigned to Description
        // directly instead of through SetDescription.
        string sweepDurationDescription = "Left tap and hold to perform a slide to dodge high obstacles.";
        string wallRunDescription = "Jump and hold against a wall to perform a neat wall run.";
        string flyingDashDescription = "Left tap while in the air to perform a flying dash!";
        string extraJumpDescription = "Multi-Jumping! Tap repeatedly to keep in the air.";
        string climbSpeedDescription = "Boost your elevator tube climb speed!";
        string magnetDescription = "Nearby valuables are attracted - get more treasure from each run!";
        string luckDescription = "Improve your chances to find better prizes!";
        string doubleJump = "Double jumping! For those who don’t very much care for physics.";
        string fastRecovery = "Get back on your feet faster after falling.";
        /* Put all power up definitions here */
        ShopItem item = new ShopItem();
        // Skills are configured through property setters rather than the long constructor. The
        // PlayerPrefsKey set here is also the key BuyItem passes to PlayerAccount.SetValueByKey
        // when a level is bought.
        item.Id = "DoubleJump";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillDoubleJump";
        item.CurrencyType = ShopCurrencyType.SOFT;
        // Each AddNewSoftCost call appends one cost entry; DoubleJump gets one, while every other
        // skill below gets five, LVL1 to LVL5.
        item.AddNewSoftCost(ShopProperties.SKILL_DOUBLEJUMP_LVL1);
        item.TitleText = "DOUBLE JUMP";
        item.PlayerPrefsKey = "dj";
        item.Description = doubleJump;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_DOUBLEJUMP;
        AddItemDefinition(item);

        // A fresh instance is needed for each skill. The previous one is stored by reference in
        // itemDefinitions, so reassigning its fields would overwrite that definition instead of
        // adding a new one.
        item = new ShopItem();
        item.Id = "SweepDuration";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillSweepDuration";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_SWEEP_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_SWEEP_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_SWEEP_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_SWEEP_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_SWEEP_LVL5);
        item.TitleText = "SLIDE DURATION";
        // dl is one of the keys BuyItem's switch treats specially, so the slide duration value
        // stored in PlayerAccount is CurrentPurchases plus one.
        item.PlayerPrefsKey = "dl";
        item.Description = sweepDurationDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_SWEEP_DURATION;
        AddItemDefinition(item);


        item = new ShopItem();
        item.Id = "WallRun";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillWallRun";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_WALLRUN_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_WALLRUN_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_WALLRUN_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_WALLRUN_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_WALLRUN_LVL5);
        item.TitleText = "WALL RUN";
        // wg is also handled by that BuyItem case, storing purchases plus one.
        item.PlayerPrefsKey = "wg";
        item.Description = wallRunDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_WALL_RUN;
        AddItemDefinition(item);

        item = new ShopItem();
        item.Id = "FlyingDash";
        item.Type = ShopItemType.SKILL;
        // The image name and the cost constants use the Dive name, not FlyingDash.
        item.ImageName = "SkillDive";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_DIVE_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_DIVE_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_DIVE_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_DIVE_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_DIVE_LVL5);
        item.TitleText = "FLYING DASH";
        item.PlayerPrefsKey = "dk";
        item.Description = flyingDashDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_FLYING_DASH;
        AddItemDefinition(item);

        item = new ShopItem();
        item.Id = "ExtraJump";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillExtraJump";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_EXTRAJUMP_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_EXTRAJUMP_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_EXTRAJUMP_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_EXTRAJUMP_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_EXTRAJUMP_LVL5);
        item.TitleText = "EXTRA JUMP";
        item.PlayerPrefsKey = "cf";
        item.Description = extraJumpDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_EXTRA_JUMP;
        AddItemDefinition(item);

        item = new ShopItem();
        item.Id = "ClimbSpeed";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillClimbSpeed";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_CLIMBSPEED_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_CLIMBSPEED_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_CLIMBSPEED_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_CLIMBSPEED_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_CLIMBSPEED_LVL5);
        item.TitleText = "CLIMB SPEED";
        // cs is the third key that BuyItem stores as purchases plus one.
        item.PlayerPrefsKey = "cs";
        item.Description = climbSpeedDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_CLIMB_SPEED;
        AddItemDefinition(item);

        item = new ShopItem();
        item.Id = "FastRecovery";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillFastRecovery";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_FASTRECOVERY_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_FASTRECOVERY_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_FASTRECOVERY_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_FASTRECOVERY_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_FASTRECOVERY_LVL5);
        item.TitleText = "FAST RECOVERY";
        item.PlayerPrefsKey = "fr";
        item.Description = fastRecovery;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_FAST_RECOVERY;
        AddItemDefinition(item);

        item = new ShopItem();
        item.Id = "Magnet";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillMagnet";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_MAGNET_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_MAGNET_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_MAGNET_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_MAGNET_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_MAGNET_LVL5);
        item.TitleText = "MAGNET";
        item.PlayerPrefsKey = "ml";
        item.Description = magnetDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_MAGNET;
        AddItemDefinition(item);

        item = new ShopItem();
        item.Id = "Luck";
        item.Type = ShopItemType.SKILL;
        item.ImageName = "SkillLuck";
        item.CurrencyType = ShopCurrencyType.SOFT;
        item.AddNewSoftCost(ShopProperties.SKILL_LUCK_LVL1);
        item.AddNewSoftCost(ShopProperties.SKILL_LUCK_LVL2);
        item.AddNewSoftCost(ShopProperties.SKILL_LUCK_LVL3);
        item.AddNewSoftCost(ShopProperties.SKILL_LUCK_LVL4);
        item.AddNewSoftCost(ShopProperties.SKILL_LUCK_LVL5);
        item.TitleText = "LUCK";
        item.PlayerPrefsKey = "lk";
        item.Description = luckDescription;
        item.CheatConsoleCode = CheatConsoleCode.SKILL_LUCK;
        AddItemDefinition(item);

        /* Put all coin definitions here - mind the analytics cost in dollars! */
        AddItemDefinition(new ShopItem("Pack1", ShopItemType.COIN,
                                               "Pack1", ShopCurrencyType.HARD,
                                               2, "12000 Coins", null, 12000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_1").SetAnalyticsCostInDollars(new decimal(1.99));
        // Like Pack1 above, each coin pack uses HARD currency and carries a store product id
        // through SetInAppsID. In BuyItem a HARD item credits its Units to SoftCurrency instead of
        // charging, and the analytics amount is what ShopInAppsBilling reports in USD after a
        // valid receipt.
        AddItemDefinition(new ShopItem("Pack2", ShopItemType.COIN,
                                               "Pack2", ShopCurrencyType.HARD,
                                               5, "33000 Coins", null, 33000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_2").SetAnalyticsCostInDollars(new decimal(4.99));
        AddItemDefinition(new ShopItem("Pack3", ShopItemType.COIN,
                                               "Pack3", ShopCurrencyType.HARD,
                                               10, "72000 Coins", null, 72000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_3").SetAnalyticsCostInDollars(new decimal(9.99));
        AddItemDefinition(new ShopItem("Pack4", ShopItemType.COIN,
                                               "Pack4", ShopCurrencyType.HARD,
                                               20, "150000 Coins", null, 150000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_4").SetAnalyticsCostInDollars(new decimal(19.99));
        AddItemDefinition(new ShopItem("Pack5", ShopItemType.COIN,
                                               "Pack5", ShopCurrencyType.HARD,
                                               30, "240000 Coins", null, 240000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_5").SetAnalyticsCostInDollars(new decimal(29.99));
        AddItemDefinition(new ShopItem("Pack6", ShopItemType.COIN,
                                               "Pack6", ShopCurrencyType.HARD,
                                               50, "420000 Coins", null, 420000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_6").SetAnalyticsCostInDollars(new decimal(49.99));
        AddItemDefinition(new ShopItem("Pack7", ShopItemType.COIN,
                                               "Pack7", ShopCurrencyType.HARD,
                                               100, "900000 Coins", null, 900000, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("COIN_PACK_7").SetAnalyticsCostInDollars(new decimal(99.99));

        // The free pack's product id OFFERWALL goes through the same store lookup as the paid
        // packs; its count argument is 0, and it gets no SetAnalyticsCostInDollars call.
        AddItemDefinition(new ShopItem("PackxFree", ShopItemType.COIN,
                                               "PackxFree", ShopCurrencyType.HARD,
                                               0, "Free Coins", null, 0, int.MaxValue, false, false, null, null, string.Empty)).SetInAppsID("OFFERWALL");

        // Purchase counts are restored only after every definition exists, because
        // LoadFromPlayerPrefs visits only items already in itemDefinitions.
        LoadFromPlayerPrefs();
        // Must follow the coin definitions, because CreateProductIds reads the COIN items from
        // this shop.
        MonoBehaviorSingleton<ShopInAppsBilling>.Instance.CreateProductIds();
    }

    /// <summary>
    /// Writes each item's CurrentPurchases under the type name followed by the id; for example
    /// CHARACTER and Baseballer give CHARACTERBaseballer, so equal ids under different types get
    /// separate keys.
    /// </summary>
    public void SaveToPlayerPrefs()
    {
        foreach (KeyValuePair<ShopItemType, Dictionary<string, ShopItem>> typeEntry in itemDefinitions)
        {
            foreach (KeyValuePair<string, ShopItem> itemEntry in typeEntry.Value)
            {
                PlayerPrefs.SetInt(itemEntry.Value.Type.ToString() + itemEntry.Value.Id, itemEntry.Value.CurrentPurchases);
            }
        }
    }

    /// <summary>
    /// Reverse of SaveToPlayerPrefs using the same key scheme; a missing key yields 0, so an item
    /// with nothing saved starts unpurchased.
    /// </summary>
    public void LoadFromPlayerPrefs()
    {
        foreach (KeyValuePair<ShopItemType, Dictionary<string, ShopItem>> typeEntry in itemDefinitions)
        {
            foreach (KeyValuePair<string, ShopItem> itemEntry in typeEntry.Value)
            {
                string purchasesKey = itemEntry.Value.Type.ToString() + itemEntry.Value.Id;
                itemEntry.Value.CurrentPurchases = PlayerPrefs.GetInt(purchasesKey, 0);
            }
        }
    }

    /// <summary>
    /// Creates the inner dictionary the first time a type is used. A duplicate id within a type is
    /// logged as an error but still replaces the earlier definition, so the last one added wins.
    /// Returning the argument lets LoadItems chain setters onto the stored instance.
    /// </summary>
    protected ShopItem AddItemDefinition(ShopItem item)
	{
	   if(!itemDefinitions.ContainsKey(item.Type))
		{
	       itemDefinitions[item.Type] = new Dictionary<string, ShopItem>();
	   }

        if (itemDefinitions[item.Type].ContainsKey(item.Id))
        {
            UnityEngine.Debug.LogError("Adding duplicate item definition");
        }

        itemDefinitions[item.Type][item.Id] = item;
       
        return item;  
	}

	/// <summary>
	/// Returns a new list on each call, empty for a type with no definitions, so callers can change
	/// the list without touching the catalogue.
	/// </summary>
	public List<ShopItem> GetItems(ShopItemType type)
	{	
		if(itemDefinitions.ContainsKey(type))
			return new List<ShopItem>(itemDefinitions[type].Values);
		
		return new List<ShopItem>();
	}


    /// <summary>
    /// Zeroes CurrentPurchases for every item of the type in memory only; nothing reaches
    /// PlayerPrefs until SaveToPlayerPrefs runs.
    /// </summary>
    public void ResetItems(ShopItemType type)
    {
        List<ShopItem> list = MonoBehaviorSingleton<Shop>.Instance.GetItems(type);
        foreach (ShopItem item in list)
        {
            if (item != null)
            {
                item.CurrentPurchases = 0;
            }
        }
    }



	/// <summary>
	/// Returns null when either the type or the id has no definition.
	/// </summary>
	public ShopItem GetItem(ShopItemType type, string id)
	{
		if(itemDefinitions.ContainsKey(type))
		{
			 Dictionary<string, ShopItem> itemsOfType = itemDefinitions[type];
			
			if(itemsOfType.ContainsKey(id))
			{
				return itemsOfType[id];
			}
		}
		
		return null;
	}

    /// <summary>
    /// Linear scan of one type's items, returning the first whose InAppsID equals the argument
    /// under ordinal, case-sensitive comparison; ShopInAppsBilling upper-cases the product id
    /// before calling this.
    /// </summary>
    public ShopItem GetItemByInAppsID(ShopItemType type, string inAppsID)
	{
        List<ShopItem> itemsList = GetItems(type);

        if (itemsList != null)
        {
            foreach (ShopItem item in itemsList)
            {
				if (item != null && item.InAppsID == inAppsID)
					return item;
            }
        }

		return null;
	}

	/// <summary>
	/// A NONE argument returns null without searching; otherwise the first item of the type with a
	/// matching code is returned.
	/// </summary>
	public ShopItem GetItemByCheatConsoleCode(ShopItemType type, CheatConsoleCode cheatConsoleCode)
	{
        if (cheatConsoleCode != CheatConsoleCode.NONE)
        {
            List<ShopItem> itemsList = GetItems(type);

            if (itemsList != null)
            {
                foreach (ShopItem item in itemsList)
                {
                    if (item != null)
                        if (item.CheatConsoleCode == cheatConsoleCode)
                            return item;
                }
            }
        }

		return null;
	}



    /// <summary>
    /// Sets the item's flag and keeps selectedItems in step. Enabling appends without a duplicate
    /// check, and disabling removes one occurrence. An unknown type or id does nothing.
    /// </summary>
    public void SetSelectItem(ShopItemType type, string id, bool enable)
    {
        ShopItem item = GetItem(type, id);
        if (item != null)
        {
            item.IsSelected = enable;
            if (enable)
              selectedItems.Add(item);
            else if (selectedItems.Contains(item))
                selectedItems.Remove(item);
        }
    }

    /// <summary>
    /// Clears the flag on every tracked item before emptying the list; clearing the list first
    /// would leave those flags set.
    /// </summary>
    public void UnselectAll()
    {
        for (int i = 0; i < selectedItems.Count; i++)
        {
            ShopItem item = selectedItems[i];
            item.IsSelected = false;
        }
        selectedItems.Clear();
    }

    /// <summary>
    /// Treats an item as owned once it has any recorded purchase, or whenever its current
    /// CurrencyCost is 0; null counts as not owned.
    /// </summary>
    public bool HasBoughtItem(ShopItem item)
	{
		if(item == null)
			return false;
		
        return (item.CurrentPurchases > 0 || item.CurrencyCost == 0);
	}

    /// <summary>
    /// The billing singleton is called only when GameManager reports a connection; otherwise a
    /// popup is shown and no purchase starts. OnPurchased receives the result.
    /// </summary>
    public void TryBuyItemInApps(ShopItem item)
    {
        if (GameManager.Instance.IsInternetConnectionAvailable())
            MonoBehaviorSingleton<ShopInAppsBilling>.Instance.Purchase(item.InAppsID, OnPurchased);
        else
            GameManager.Instance.ShowPopupNoInternetConnection();
    }

    /// <summary>
    /// Callback for TryBuyItemInApps. The item is looked up among COIN items only and credited
    /// through BuyItem only for an Ok result; Error and Cancel change nothing here.
    /// </summary>
    private void OnPurchased(string InAppsID, PurchaseResult res, string error)
    {
        ShopItem item = GetItemByInAppsID(ShopItemType.COIN, InAppsID);
        if (InAppsID != null && res == PurchaseResult.Ok)
        {
            BuyItem(item);
            GameManager.Instance.ActionBackShop();
        }
    }

    //
    // True if bought item
    // 
    public bool TryBuyItemOrShowPopUpNotEnoughMoney(ShopItem item)
    {
        bool res = false;
        if (item == null)
            return res;
        
		// When money is enough but the item still cannot be bought, for example a non-consumable
		// already at MaxPurchases, the method returns false without dispatching anything.
		// OnNotEnoughMoney fires only when HasEnoughMoneyForBuyItem fails, and that check never
		// fails for HARD items.
		if(CanBuyItem(item))
		{
			res = BuyItem(item);
        }
        else if (!HasEnoughMoneyForBuyItem(item))
        {
			GameEventDispatcher.Dispatch("OnNotEnoughMoney", new OnNotEnoughMoney(item.CurrencyType));
		}

        return res;
    }

    /// <summary>
    /// Rechecks CanBuyItem itself, so callers can use it directly. On success it bumps
    /// CurrentPurchases, applies the type's effects, moves currency, saves PlayerAccount, refreshes
    /// the game and plays the purchase sound; otherwise it returns false and changes nothing.
    /// </summary>
    public bool BuyItem(ShopItem item)
    {
        bool res = false;
        if (item == null)
            return res;

        if (CanBuyItem(item))
        {
            Dictionary<string, object> customStats = new Dictionary<string, object>();
            // Read before CurrentPurchases changes, so the amount charged and the logged Cost are
            // the price at the moment of purchase.
            int artificialCost = item.CurrencyCost;
            item.CurrentPurchases++;

			customStats["Id"] = item.Id;
            customStats["Cost"] = artificialCost;

            if (item.Type == ShopItemType.SKILL)
			{
           		// Of the keys set in LoadItems, cs, wg and dl store purchases plus one. For
           		// example, the first Wall Run purchase raises CurrentPurchases from 0 to 1 and
           		// stores 2 under wg, while the first Double Jump purchase stores 1 under dj.
           		switch(item.PlayerPrefsKey)
				{
					case "cs":
                    case "wg":
                    case "dl":
                    case "ek":
                        PlayerAccount.Instance.SetValueByKey(item.PlayerPrefsKey, item.CurrentPurchases + 1);
						break;
					
					default:
                        PlayerAccount.Instance.SetValueByKey(item.PlayerPrefsKey, item.CurrentPurchases);
						break;
				}
                customStats["Level"] = item.CurrentPurchases;
				StatsManager.LogCustomEvent("STA_BUY_SKILL", customStats);
            }
            else if (item.Type == ShopItemType.RESURRECT)
            {
                // Resurrect packs add their Units to the resurrect count and are then charged
                // below like any other non-HARD item.
                PlayerAccount.Instance.ResurrectCount += item.Units;
            }
            else if (item.Type == ShopItemType.CHARACTER)
            {
                StatsManager.LogCustomEvent("STA_BUY_CHAR", customStats);
            }
			
            // HARD items were paid for in the store, so here they credit Units as soft currency.
            // Everything else deducts the cost read earlier; for example, a balance of 1000 and a
            // cost of 300 leave 700.
            if (item.CurrencyType == ShopCurrencyType.HARD)
            {
                PlayerAccount.Instance.SoftCurrency += item.Units;
            }
            else
            {
                PlayerAccount.Instance.SoftCurrency -= artificialCost;
            }

            PlayerAccount.Instance.Save();

            res = true;

            GameManager.Instance.ForceRefresh();

            SoundManager.PlaySound((int)SndId.SND_PURCHASE);
        }

        return res;
    }

	/// <summary>
	/// Reports whether any soft-priced item outside COIN and RESURRECT with a cost above 0 is
	/// buyable right now, returning on the first match.
	/// </summary>
	public bool CanBuyAnyItem()
	{
        foreach (ShopItemType key in itemDefinitions.Keys)
        {
            if (key != ShopItemType.COIN && key != ShopItemType.RESURRECT)
            {
                Dictionary<string, ShopItem> itemsOfType = itemDefinitions[key];
                foreach (string id in itemsOfType.Keys)
                {
                    ShopItem item = itemsOfType[id];
                    if(item.CurrencyCost > 0 && item.CurrencyType == ShopCurrencyType.SOFT && CanBuyItem(item))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Consumables ignore MaxPurchases, while a non-consumable stops being buyable once
    /// CurrentPurchases reaches MaxPurchases, for example 1 of 1. After that check, affordability
    /// decides.
    /// </summary>
    public bool CanBuyItem(ShopItem item)
    {
        if (item == null)
            return false;

        if (!item.Consumable && item.CurrentPurchases >= item.MaxPurchases)
            return false;

        return HasEnoughMoneyForBuyItem(item);
    }

    /// <summary>
    /// HARD items always pass because payment happens in the store. SOFT items need SoftCurrency of
    /// at least CurrencyCost, so a balance equal to the cost is enough.
    /// </summary>
    public bool HasEnoughMoneyForBuyItem(ShopItem item)
    {
        if (item == null)
            return false;

        if (item.CurrencyType == ShopCurrencyType.HARD)
            return true;
        else
            return (PlayerAccount.Instance.SoftCurrency >= item.CurrencyCost);
    }

    /// <summary>
    /// Builds Resources paths as Icons, then a folder for the type, then ImageName; for example,
    /// the WallRun skill loads Icons/Skill/SkillWallRun. A type outside the switch leaves the
    /// folder empty, and a missing sprite is logged and returned as null.
    /// </summary>
    public Sprite LoadSprite(ShopItem item)
    {
        string imagePath = "Icons/";

        switch (item.Type)
        {
            case ShopItemType.CHARACTER: imagePath = imagePath + "Character"; break;
            case ShopItemType.RESURRECT: imagePath = imagePath + "Resurrects"; break;
            case ShopItemType.SKILL: imagePath = imagePath + "Skill"; break;
            case ShopItemType.COIN: imagePath = imagePath + "Coin"; break;
        }

        Sprite sprite = Resources.Load<Sprite>(imagePath + "/" + item.ImageName);

        if (sprite == null)
            Debug.LogError("Sprite not found for item " + item.Id, this);

        return sprite; 
    }
}
