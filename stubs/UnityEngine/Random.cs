// Stand-in for UnityEngine.Random: Range over a generator that InitState seeds, as in Unity.
namespace UnityEngine {
	public static class Random {
		static System.Random rnd = new System.Random();

		public static void InitState(int seed) {
			rnd = new System.Random(seed);
		}

		/// <summary>An int from min up to (not including) max.</summary>
		public static int Range(int min, int max) {
			return rnd.Next(min, max);
		}
	}
}
