/// <summary>
/// Ladder item on layer 17, whose empty layer override leaves the layers of its hierarchy
/// unchanged.
/// </summary>
public class ItemLadder : Item
{

	//---------------------------------------------
    public override ItemType ItemType
	{
            get { return ItemType.LADDER; }
	}

    public override int ItemLayer
    {
        get { return Layer.LadderNum; }
    }

	protected override void SetItemLayerRecursively()
	{
	}
}
