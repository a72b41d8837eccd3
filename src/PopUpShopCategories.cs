/*
 * On enable, shows the shop item icon of the player's current character skin in the characters
 * category. Nothing changes when there is no icon or no matching item.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpShopCategories : MonoBehaviour 
{
	public Image CharactersCategoryIcon;
	public Button CharactersOption;
	// Use this for initialization
	void OnEnable () 
	{
		if(CharactersCategoryIcon)
		{
			ShopItem item = Shop.Instance.GetItem(ShopItemType.CHARACTER, PlayerAccount.Instance.CurrentCharacterSkin);
            if (item != null)
            {
                CharactersCategoryIcon.sprite = Shop.Instance.LoadSprite(item);
            }
		}
	}
}
