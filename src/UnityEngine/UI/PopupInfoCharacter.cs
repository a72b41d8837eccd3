/*
 * Shows details of a character ShopItem and lets the player buy it. Show fills each assigned text
 * field and the image from the item. A buy goes through Shop; on success it selects the new skin,
 * reloads the player and moves on by game state. The popup closes after every buy attempt,
 * successful or not.
 */
namespace UnityEngine.UI
{
	using System;
	
	using Object= UnityEngine.Object;


	public class PopupInfoCharacter : MonoBehaviour
	{		
		public Text CharacterName;
		public Text CharacterName1;
		public Text Description;
		public Text Modifier;
		public Text Price;
		
		public Image CharacterImage;
		
		ShopItem data;
		public		GUI3DPopFrontTransition			transition;
		

		public void Show(ShopItem data)
		{
			gameObject.SetActive(true);
			this.data = data;
			
			if (CharacterName)
			{
				CharacterName.text = data.TitleText;
			}

			if (CharacterName1)
			{
				CharacterName1.text = data.TitleText;
			}

			if (Description)
			{
				Description.text = data.Description;
			}
			
			if (Modifier)
			{
				// The modifier line gets " +1" appended, so "Speed" becomes "Speed +1".
				Modifier.text = (data.DescriptionModifier + " +1");
			}

			if (Price)
			{
				Price.text = data.CurrencyCost.ToString();
			}
			
			if (CharacterImage)
			{
				CharacterImage.sprite = Shop.Instance.LoadSprite(this.data);
			}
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

		public void UIOnBuyCharacter()
		{
			if (data != null)
			{
				if (Shop.Instance.TryBuyItemOrShowPopUpNotEnoughMoney(data))
				{
					PlayerAccount.Instance.CurrentCharacterSkin = data.Id;
					CharHelper.ReloadPlayer();

					// From character select the player goes to the main menu; mid-game the shop
					// closes and play resumes; elsewhere the shop reopens on its characters tab.
					if(GameManager.Instance.CurrentGameState == GameState.SELECT_CHARACTER){
						GameManager.Instance.GoToMainMenu();
					}else if(GameManager.Instance.CurrentGameState == GameState.IGM || GameManager.Instance.CurrentGameState == GameState.ACTION_GAME){
						GameManager.Instance.ActionCloseShop();
						
						GameManager.Instance.RevivePlay4SelectPlayer();
					}else{
						GameManager.Instance.ActionGoToShop(ShopState.CHARACTERS, true);
					}
				}
				Close();
			}
		}
		#endregion
	}
}
