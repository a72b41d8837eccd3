/*
 * Lists the shop's coin items when the component starts, drawing row views from the pool named
 * below; Back just deactivates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinShopScrollList : ScrollListLayout<ShopItem> {

	protected override string GetPoolName(){
		return "CoinShopItemPool";
	}
	
	// Use this for initialization
	public void Start ()
	{

		List<ShopItem> items = MonoBehaviorSingleton<Shop>.Instance.GetItems(ShopItemType.COIN);
		Show( items );
	}
	
	public void UIOnClickBack() {
		this.gameObject.SetActive(false);
	}
}
