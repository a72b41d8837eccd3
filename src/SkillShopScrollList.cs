/*
 * Lists the shop's skill items when the component starts, drawing row views from the pool named
 * below; Back just deactivates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillShopScrollList : ScrollListLayout<ShopItem> {

	protected override string GetPoolName(){
		return "SkillShopItemPool";
	}
	
	// Use this for initialization
	public void Start ()
	{

		List<ShopItem> items = MonoBehaviorSingleton<Shop>.Instance.GetItems(ShopItemType.SKILL);
		Show( items );
	}

	public void UIOnClickBack() {
		this.gameObject.SetActive(false);
	}
}
