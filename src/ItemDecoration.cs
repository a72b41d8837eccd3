/// <summary>
/// Item typed as a decoration, whose whole hierarchy is moved to layer 15 on Initialize.
/// </summary>
public class ItemDecoration : Item
{
	//---------------------------------------------
    public override ItemType ItemType
	{
            get { return ItemType.DECORATION; }
	}

    //---------------------------------------------
    public override int ItemLayer
    {
        get { return Layer.DecorationsNum; }
    }
}
