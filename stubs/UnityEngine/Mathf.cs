// Stand-in for the engine's Mathf: the few float helpers the scripts use.
namespace UnityEngine {
	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Abs(float f) { return f < 0 ? -f : f; }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
	}
}
