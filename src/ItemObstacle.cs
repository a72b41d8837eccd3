/// <summary>
/// Obstacle item whose hierarchy is set to layer 19 on Initialize.
/// </summary>
public class ItemObstacle : Item
{

	//---------------------------------------------
    public override ItemType ItemType
	{
            get { return ItemType.OBSTACLE; }
	}

    public override int ItemLayer
    {
        get { return Layer.ObstacleNum; }
    }
}
