/*
 * One weighted entry of a level pattern row: a unit type, its probability, and the running total
 * of the row up to it, which LevelRandomPattern fills in and draws against.
 */
public class LevelRandomUnit
{
	public LevelRandomUnitType unitType;
	public float prob;
	public float probAccum;

	public LevelRandomUnit(LevelRandomUnitType unitType, float prob)
	{
		this.unitType = unitType;
		this.prob = prob;
	}
}
