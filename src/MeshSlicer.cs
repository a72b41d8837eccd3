/*
 * Integer constants naming wall and ceiling kinds, with NONE as zero in both.
 */
using UnityEngine;

public class WallType
{
	public const int	NONE = 0;
	public const int	SOLID = 1;
	public const int	WINDOW = 2;
}
public class CeilType
{
	public const int	NONE = 0;
	public const int	SOLID = 1;
}
