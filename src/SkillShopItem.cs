/*
 * Fills a skill row with its icon, title and one upgrade slot per cost level. It shows a character
 * portrait when the current skin matches the skill's paired character. UpdateItemInfo, also run on
 * enable when the selection frame is out of date, sets the price, purchased-level pips, buy button
 * and selection frame. The info button passes this view and its data to the game manager's skill
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillShopItem : ScrollListItem<ShopItem>  
{	
	public Image icon;
	public GameObject buttonBuy;
	public Text titleText;
	public Text currencyText;
	public GameObject[] UpgradesEmpty;
	public GameObject[] UpgradesFull;
	public GameObject[] Upgrades;
	public int MaxLevel;

	public Image extraSkillIcon;

	public GameObject selectedFrame;

	protected override void OnInitialize()
	{
		if(icon)
		{
			icon.sprite = MonoBehaviorSingleton<Shop>.Instance.LoadSprite(data);
		}

		if(titleText)
		{
			titleText.text = data.TitleText;
		}

		// Slots beyond the item's cost levels are hidden, e.g. MaxLevel 5 with 3 costs shows slots
		// 0 to 2; nothing changes unless the array holds at least MaxLevel entries.
		if (Upgrades != null && Upgrades.Length >= this.MaxLevel)
		{
    		for(int i = 0; i < MaxLevel; i++)
    		{
				bool l_enable = data.CostByLevel.Count > i;

				if(Upgrades[i] != null)
				{
					Upgrades[i].SetActive(l_enable);
				}
			}
		}

		// && binds tighter than ||, so each line pairs one skill id with one character skin.
		if (data.Id == "WallRun" && PlayerAccount.Instance.CurrentCharacterSkin == "Parkour" ||
		data.Id == "SweepDuration" && PlayerAccount.Instance.CurrentCharacterSkin == "Baseballer" ||
		data.Id == "Luck" && PlayerAccount.Instance.CurrentCharacterSkin == "Irish" ||
		data.Id == "ExtraJump" && PlayerAccount.Instance.CurrentCharacterSkin == "Diesel" ||
		data.Id == "Magnet" && PlayerAccount.Instance.CurrentCharacterSkin == "Robot" ||
		data.Id == "FastRecovery" && PlayerAccount.Instance.CurrentCharacterSkin == "Scientist" ||
		data.Id == "FlyingDash" && PlayerAccount.Instance.CurrentCharacterSkin == "Rugbier")
		{
			// The portrait is loaded from Resources by skin name; extraSkillIcon is used without a
			// null check on both branches.
			extraSkillIcon.sprite = Resources.Load<Sprite>("Icons/CharacterPortraits/Portrait-" + PlayerAccount.Instance.CurrentCharacterSkin);
			extraSkillIcon.gameObject.SetActive(true);
		}
		else
		{
			extraSkillIcon.gameObject.SetActive(false);
		}

		UpdateItemInfo();
	}
	
	public void UIOnOpenSkillInfo()
	{
		if( data != null )
		{
			GameManager.Instance.popupInfoSkill.SetShopItemObj( this );
			GameManager.Instance.popupInfoSkill.Show( data );
		}
	}

	protected virtual void OnEnable()
	{
		// Refreshes only when the frame disagrees with IsSelected; a selected, fully upgraded
		// skill keeps its frame off, so it refreshes on every enable.
		if(data != null && data.IsSelected != selectedFrame.activeSelf)
		{
			UpdateItemInfo();
		}
	}

	public void UpdateItemInfo()
	{
		if(currencyText)
		{
			currencyText.text = data.CurrencyCost.ToString();
		}
		
		if( UpgradesEmpty != null && UpgradesEmpty.Length >= this.MaxLevel 
		    && UpgradesFull != null && UpgradesFull.Length >= this.MaxLevel)
		{
			for(int i=0;i<MaxLevel;i++)
			{
				// Pip i is full once more than i levels are bought, e.g. 2 purchases fill pips 0
				// and 1.
				bool l_enable = data.CurrentPurchases > i;
				
				if( UpgradesEmpty[i] != null ) 
				{
					UpgradesEmpty[i].SetActive(!l_enable);
				}
				
				if( UpgradesFull[i] != null ) 
				{
					UpgradesFull[i].SetActive(l_enable);
				}
			}
		}
		
		// The buy button shows while fewer levels are bought than there are cost levels.
		if(buttonBuy) buttonBuy.SetActive(data.CostByLevel.Count > data.CurrentPurchases);
		
		// The frame shows only for a selected skill that can still be upgraded.
		if(data.IsSelected && data.CostByLevel.Count > data.CurrentPurchases)
		{
			selectedFrame.SetActive(true);
		}
		else
		{
			selectedFrame.SetActive(false);
		}
	}
}
