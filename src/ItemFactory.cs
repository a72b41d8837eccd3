/*
 * Builds one extendable pool per item prefab, keyed by itemId, when the singleton initialises.
 * GetItem takes an item from the pool named by an ItemReference, initialises it against that
 * reference and binds it there; ReturnItem puts items back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemFactory : MonoBehaviorSingleton<ItemFactory>
{
    public const int INITIAL_ITEM_POOL_SIZE = 3;
    public const string RESOURCES_ITEM_PATH = "Items";

	public Item[] items;

	private Dictionary<string, ExtendablePool<Item>> poolMap = new Dictionary<string, ExtendablePool<Item>>();

	//-----------------------------------------------
    protected override void Initialize()
    {
		for(int i = 0; i < items.Length; ++i)
		{
			if (items[i] == null)
			{
				Debug.LogError("Item factory references null item!", this);
				continue;
			}
			
			// The first prefab with a given id owns the pool; later duplicates are logged and
			// skipped.
			if (!poolMap.ContainsKey(items[i].itemId))
			{
				ExtendablePool<Item> pool = new ExtendablePool<Item>(INITIAL_ITEM_POOL_SIZE, items[i], transform);
				pool.Initialize();
				poolMap[items[i].itemId] = pool;
			}
			else
			{
				Debug.LogError("Item " + items[i].itemId + " is duplicated.", items[i].gameObject);
			}
		}
	}
	
	//-----------------------------------------------
	public Item GetItem(ItemReference itemReference, int chunkOwner)
	{
		string itemId = itemReference.itemId;
		
		// Empty ids and ids that have no pool both yield null.
		if (string.IsNullOrEmpty(itemId))
		{
			return null;
		}
		
		ExtendablePool<Item> pool = null;
		
		poolMap.TryGetValue(itemId, out pool);
		
		if (pool != null)
		{
			Item newItem = pool.Retrieve();
			newItem.Initialize(itemReference.transform, chunkOwner);
            if (newItem.dropGlow)
            {
                newItem.InvokeDropGlow();
            }
			if(newItem) {
			  	TransformUtils.Bind(newItem.transform, itemReference.transform, false);
			}
			return newItem;
		}
		return null;
	}

	//---------------------------------------------
	public void ReturnItem(Item item, int calledFromChunk)
	{
		if (!item)
		{
			return;
		}
		
		// Only the owning chunk, or -1 from ForceRecycle, may return an item, so one chunk cannot
		// pool an item that another chunk still holds.
		if (item.chunkOwner == calledFromChunk || calledFromChunk == -1)
		{
			ExtendablePool<Item> pool = null;
			poolMap.TryGetValue(item.itemId, out pool);
			
			if (pool != null)
			{
				pool.Return(item);
			}
		}
	}
}
