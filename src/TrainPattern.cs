/// <summary>
/// Holds a weighted table of chunk groups per stage. Each row lists the groups that stage may draw
/// from, with weights that sum to 1 in every row.
/// </summary>
public class TrainPattern
{
    /// <summary>
    /// The table holds 13 group rows followed by one PRIZES row, which makes 14 rows in all.
    /// </summary>
    const int LVL_COUNT = 13;

    /// <summary>
    /// Within each band of groups (0/1, 2/3, 4/5/6, 7/8/9), the weight slides from the lower group
    /// to the higher one row by row. For example, row 6 gives GRP4 0.3, GRP5 0.6 and GRP6 0.1, and
    /// row 8 gives GRP5 0.1 and GRP6 0.9. The final row always yields PRIZES.
    /// </summary>
    public static LevelRandomUnit[][] pattern = new LevelRandomUnit[][] {
	new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP0, 1),
		},
        		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP0, 0.3f),
			new LevelRandomUnit(LevelRandomUnitType.GRP1, 0.7f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP2, 0.9f),
			new LevelRandomUnit(LevelRandomUnitType.GRP3, 0.1f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP2, 0.5f),
			new LevelRandomUnit(LevelRandomUnitType.GRP3, 0.5f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP2, 0.1f),
			new LevelRandomUnit(LevelRandomUnitType.GRP3, 0.9f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP4, 0.9f),
			new LevelRandomUnit(LevelRandomUnitType.GRP5, 0.1f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP4, 0.3f),
			new LevelRandomUnit(LevelRandomUnitType.GRP5, 0.6f),
			new LevelRandomUnit(LevelRandomUnitType.GRP6, 0.1f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP4, 0.1f),
			new LevelRandomUnit(LevelRandomUnitType.GRP5, 0.6f),
			new LevelRandomUnit(LevelRandomUnitType.GRP6, 0.3f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP5, 0.1f),
			new LevelRandomUnit(LevelRandomUnitType.GRP6, 0.9f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP7, 0.9f),
			new LevelRandomUnit(LevelRandomUnitType.GRP8, 0.1f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP7, 0.3f),
			new LevelRandomUnit(LevelRandomUnitType.GRP8, 0.6f),
			new LevelRandomUnit(LevelRandomUnitType.GRP9, 0.1f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP7, 0.1f),
			new LevelRandomUnit(LevelRandomUnitType.GRP8, 0.6f),
			new LevelRandomUnit(LevelRandomUnitType.GRP9, 0.3f),
		},
		
        new []{
			new LevelRandomUnit(LevelRandomUnitType.GRP8, 0.1f),
			new LevelRandomUnit(LevelRandomUnitType.GRP9, 0.9f),
		},
		
		new []{
			new LevelRandomUnit(LevelRandomUnitType.PRIZES, 1f),
		},
	};
}
