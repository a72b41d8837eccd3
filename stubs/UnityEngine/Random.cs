// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// min inclusive, max exclusive; min when the range is empty.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return min + rng.Next(max - min);
			return min - rng.Next(min - max);
		}

		// Both ends inclusive.
		public static float Range(float min, float max)
		{
			float t = rng.Next(0x1000001) / (float)0x1000000;
			return min + (max - min) * t;
		}
	}
}
