/*
 * Shows a skill ShopItem with its upgrade track and lets the player buy its next level. Show marks
 * which of the MaxLevel slots exist from CostByLevel and which are filled from CurrentPurchases,
 * and shows the buy button only while levels remain. SetShopItemObj must be called before buying,
 * since the buy action refreshes that SkillShopItem and then closes.
 */
namespace UnityEngine.UI
{
	using System;
	
	using Object= UnityEngine.Object;


	public class PopupInfoSkill : MonoBehaviour
	{		
		public Text SkillName;
		public Text SkillName1;

		public Text SkillDescription;
        public int totalUpgrades;
        public int acquiredUpgrades;
		public Text Price;
        
		public Image SkillImage;

		public GameObject[] UpgradesEmpty;
		public GameObject[] UpgradesFull;
		public GameObject[] Upgrades;

		public GameObject ButtonBuy;
		
		ShopItem data;
		public	GUI3DPopFrontTransition	transition;
		SkillShopItem ssi;
		public int MaxLevel = 5;
		
		public void Show(ShopItem data)
		{
			gameObject.SetActive(true);
			this.data = data;

			
			if (SkillName)
			{
				SkillName.text = data.TitleText;
				SkillName1.text = data.TitleText;
			}
			
			if (SkillDescription)
			{
				SkillDescription.text = data.Description;
			}
			
			if (Price)
			{
				Price.text = data.CurrencyCost.ToString();
			}
			
			if (SkillImage)
			{
				SkillImage.sprite = Shop.Instance.LoadSprite(this.data);
			}

			// With MaxLevel 5 and three costs, slots 0 to 2 are shown and slots 3 and 4 are
			// hidden; if the array is shorter than MaxLevel, this step is skipped.
			if ((Upgrades != null) && (Upgrades.Length >= MaxLevel))
			{
                for (int i = 0; i < MaxLevel; i++)
                {
                    bool valid = this.data.CostByLevel.Count > i;
                    if (Upgrades[i] != null)
                    {
                        Upgrades[i].SetActive(valid);
                    }
                }
			}

            // Both arrays need at least MaxLevel entries for the loop to run; with one purchase,
            // slot 0 shows full and the rest show empty.
            if((UpgradesEmpty != null) && (UpgradesEmpty.Length >= MaxLevel))
			if((UpgradesFull != null) && (UpgradesFull.Length >= MaxLevel))
            {
                for (int i = 0; i < MaxLevel; i++)
                {
                    bool valid = this.data.CurrentPurchases > i;
                    if(UpgradesEmpty[i] != null)
                    {
                        UpgradesEmpty[i].SetActive(!valid);
                    }
                    if (UpgradesFull[i] != null)
                    {
                        UpgradesFull[i].SetActive(valid);
                    }

                }
            }

			// With three costs and one purchase the button shows; after three purchases it hides.
			ButtonBuy.SetActive((this.data.CostByLevel.Count > this.data.CurrentPurchases));
		}
		
		void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Close();
			}
		}
		
		#region UI Actions

		
		public void Close()
		{
			
				transition.StartOutroTransition();
		}	

		public void SetShopItemObj( SkillShopItem ssi )
		{
			this.ssi = ssi;
		}
		
		public void UIOnBuySkill()
		{
			if (data != null)
			{
				if (Shop.Instance.TryBuyItemOrShowPopUpNotEnoughMoney(data))
				{					
				}

				ssi.UpdateItemInfo();
				Close();
			}
		}
		#endregion
	}
}
