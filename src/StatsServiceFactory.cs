/// <summary>
/// Maps a StatsServiceType to a new analytics backend instance on every call; an unlisted type
/// returns null, so callers must check the result.
/// </summary>
public class StatsServiceFactory
{
	public static iStatsService Create (StatsServiceType serviceType)
	{
		switch (serviceType) {
		case StatsServiceType.FLURRY:
			return new StatsFlurry();
		case StatsServiceType.UNITY_ANALYTICS:
			return new StatsUnityAnalytics();
		default:
			return null;
		}
	}
}
