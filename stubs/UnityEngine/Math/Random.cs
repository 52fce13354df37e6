// Stand-in for the Unity engine's math: UnityEngine.Random, written for this project from its callers.
// An xorshift128 sequence seeded from the clock.
namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;

		static Random()
		{
			int seed = System.Environment.TickCount;
			// Seed expansion as a 32-bit linear congruential sequence.
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
			if ((s0 | s1 | s2 | s3) == 0) s3 = 1;
		}

		static uint NextUInt()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// [0, 1] inclusive, as Unity's.
		public static float value { get { return (NextUInt() & 0x7FFFFF) / 8388607f; } }

		// min and max both inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max exclusive; min when min == max; reversed bounds give (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return min + (int)(NextUInt() % (uint)(max - min));
			return min - (int)(NextUInt() % (uint)(min - max));
		}
	}
}
