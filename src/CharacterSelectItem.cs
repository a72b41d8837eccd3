using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectItem : ScrollListItem<ShopItem> 
{
	// Reference to the images, and game objects associated with the item
	public Image icon;
	public GameObject buttonBuy;
	public Text currencyText;
	public GameObject buttonSelect;	
	public GameObject selectedFrame;
    public Text skillText;
    public Text skillUpgradeText;

	// Initialize an item with the given item description
	protected override void OnInitialize()
	{
        if (currencyText)
		{
			currencyText.text = data.CurrencyCost.ToString();
		}

        if (icon)
		{
            icon.sprite = Shop.Instance.LoadSprite(data);
		}

        if (data.DescriptionModifier.Length > 0)
        {
            skillText.text = data.DescriptionModifier;
            skillUpgradeText.text = "+1";
        }
        else
        {
            skillText.text = string.Empty;
            skillUpgradeText.text = string.Empty;
        }
	}

    public void UIOnClickItem() 
	{	
        SoundManager.PlaySound(SndId.SND_CLICK);

		if(Shop.Instance.HasBoughtItem( data )){
			UIOnSelectCharacter();
		}else{
			UIOnBuyCharacter();
		}
	}
	
	public void UIOnSelectCharacter(){

        PlayerAccount.Instance.CurrentCharacterSkin = data.Id;
        CharHelper.ReloadPlayer();


        if (GameManager.Instance.CurrentGameState == GameState.SELECT_CHARACTER )
        {
            // From the Select Character Screen
            PopUpCharacterSelection.Instance.UIGoToMainMenu();
        }
        else if ( GameManager.Instance.CurrentGameState == GameState.IGM  || GameManager.Instance.CurrentGameState == GameState.ACTION_GAME  )
        {
			// From the Shop during IGM
			GameManager.Instance.ActionCloseShop();
			GameManager.Instance.RevivePlay4SelectPlayer();
        }
        else
        {
			// From the Shop during the Main menu
            GameManager.Instance.ActionCloseShop();
        }
	}

	public void UIOnBuyCharacter(){
		if(data == null)
			return;


		GameManager.Instance.popupInfoCharacter.Show( data);
	}

	// Update is called once per frame
    public void Update()
    {
		// Check which buttons should be visible
		if( selectedFrame && data != null )
		{
			selectedFrame.SetActive(PlayerAccount.Instance.CurrentCharacterSkin == data.Id );
		}

		if( buttonSelect && data != null )
		{
            buttonSelect.SetActive(PlayerAccount.Instance.CurrentCharacterSkin != data.Id && Shop.Instance.HasBoughtItem(data));
		}

        if (buttonBuy && data != null)
        {
            buttonBuy.SetActive(!Shop.Instance.HasBoughtItem(data));
        }
    }
}
