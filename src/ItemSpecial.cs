/// <summary>
/// Special item whose whole hierarchy is moved to layer 16 when Initialize runs.
/// </summary>
public class ItemSpecial : Item
{

	//---------------------------------------------
    public override ItemType ItemType
	{
            get { return ItemType.SPECIAL; }
	}

    //---------------------------------------------
    public override int ItemLayer
    {
        get { return 16; }
    }
}
