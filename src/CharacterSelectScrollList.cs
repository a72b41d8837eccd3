/*
 * Fills a scroll list from the shop's character items on start, drawing entries from the named
 * item pool, then moves the horizontal layout to a fixed offset; the back action just hides the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectScrollList : ScrollListLayout<ShopItem> 
{	
	protected override string GetPoolName()
	{
        return "CharacterSelectItemPool";
	}
		
	public void Start()
	{
        List<ShopItem> items = Shop.Instance.GetItems(ShopItemType.CHARACTER);

		Show( items , null );

        HorizontalLayoutGroup hLayoutGroup = this.transform.GetComponentInChildren<HorizontalLayoutGroup>();
        hLayoutGroup.transform.localPosition =  new Vector3( 490f , 0f , 0f );
	}

	public void UIOnClickBack()
	{
		this.gameObject.SetActive(false);
	}
}
