/*
 * Platform item on layer 12; the empty layer override leaves the objects' own layers in place.
 */
using UnityEngine;

public class ItemPlatform : Item
{
	//---------------------------------------------
    public override ItemType ItemType
	{
            get { return ItemType.PLATFORM; }
	}

    //---------------------------------------------
    public override int ItemLayer
    {
        get { return Layer.PlatformNum; }
    }

	protected override void SetItemLayerRecursively()
	{
	}
}
