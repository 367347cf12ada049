// Stand-in for the engine's PlayerPrefs: kept in memory only.
using System.Collections.Generic;
namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, int> d = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return d.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { d[key] = value; }
	}
}
