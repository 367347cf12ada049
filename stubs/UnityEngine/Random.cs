// Stand-in for the engine's Random: System.Random inside.
namespace UnityEngine {
	public static class Random {
		static System.Random r = new System.Random();
		public static int Range(int min, int max) { return min < max ? r.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * (r.Next(0x1000001) / (float)0x1000000); }
	}
}
