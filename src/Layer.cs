/*
 * Holds Unity layer indices and the matching bit masks (1 shifted left by the index), which are
 * combined with | into raycast layer masks. A helper assigns a layer to an object and its whole
 * child hierarchy.
 */
using UnityEngine;

public class Layer
{
    public const int PlayerNum = 8;
    public const int FloorNum = 9;
    public const int LeftWallNum = 10;
    public const int RightWallNum = 11;
    public const int PlatformNum = 12;
    public const int RoofNum = 13;
    public const int PickupsNum = 14;
    public const int DecorationsNum = 15;
    public const int TrapsNum = 16;
    public const int LadderNum = 17;
    public const int GUINum = 18;
    public const int ObstacleNum = 19;
    public const int CeilNum = 20;
    public const int TrapsIgniterNum = 21;

    /// <summary>
    /// This second set reuses numbers from the first (15, 16, 19, 20, 21), e.g. FloorWallNum and
    /// TrapsNum both name layer 16; only the first set has masks.
    /// </summary>
    public const int FredHeadUINum = 15;
    public const int FloorWallNum = 16;
    public const int PlayerRigidbodyNum = 19;
    public const int WallRunNum = 20;
    public const int HiddenGUI = 21;
    public const int FloorBaseNum = 22;
    public const int FallTriggerNum = 24;

    /// <summary>
    /// Example: Floor is 1 &lt;&lt; 9 = 512, so Floor | Ceil selects layers 9 and 20 in a single
    /// mask.
    /// </summary>
    public const int Player = 1 << PlayerNum;
    public const int Floor = 1 << FloorNum;
    public const int LeftWall = 1 << LeftWallNum;
    public const int RightWall = 1 << RightWallNum;
    public const int Platform = 1 << PlatformNum;
    public const int Roof = 1 << RoofNum;
    public const int Pickups = 1 << PickupsNum;
    public const int Decorations = 1 << DecorationsNum;
    public const int Traps = 1 << TrapsNum;
    public const int Ladder = 1 << LadderNum;
    public const int GUI = 1 << GUINum;
    public const int Obstacle = 1 << ObstacleNum;
    public const int Ceil = 1 << CeilNum;
    public const int TrapsIgniter = 1 << TrapsIgniterNum;

    public static void SetLayerRecursive(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        // Recurses depth-first, children taken from last to first, so every descendant gets the
        // layer.
        for (int i = t.childCount - 1; i >= 0; --i)
        {
            Layer.SetLayerRecursive(go.transform.GetChild(i).gameObject, layer);
        }
    }
}
