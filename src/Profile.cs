/*
 * The device's performance profile. ProfileDependantGO turns off objects meant for devices
 * scoring higher than this one.
 */
public static class Profile
{
	/// <summary>The device's score; a desktop counts as GREAT.</summary>
	private static PerformanceScore score = PerformanceScore.GREAT;

	public static bool LessThan(PerformanceScore minimum)
	{
		return score < minimum;
	}
}
